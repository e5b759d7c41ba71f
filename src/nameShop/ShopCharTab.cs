namespace nameShop
{
	/// <summary>The party's tabs of the field shown while a shop or the inn is open (display only).</summary>
	public class ShopCharTab
	{
		public void Open()
		{
			FieldCharacterTab.Get().characterTab.MoveWindow( true );
		}

		public void Close()
		{
			FieldCharacterTab.Get().characterTab.MoveWindow( false );
		}
	}
}
