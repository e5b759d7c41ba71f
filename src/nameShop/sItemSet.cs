namespace nameShop
{
	/// <summary>
	/// One line of a goods list: the item, its count (the coin price at the prize counter) and
	/// whether it can be bought now. A struct, so the list is an array of values.
	/// </summary>
	public struct sItemSet
	{
		public int	id;
		public int	num;
		public bool	enable;

		/// <summary>Sets the item and count; enable is 0 for false, anything else for true.</summary>
		public void Set( int item_id, int item_num, int item_enable )
		{
			id = item_id;
			num = item_num;
			enable = ( item_enable != 0 );
		}
	}
}
