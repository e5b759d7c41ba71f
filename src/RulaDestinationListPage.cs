/// <summary>
/// Builds and renders pages of Rula destinations, six per page. Source values become
/// ListRulaDestinationOne entries. Rows with a positive item_no show the map title and icon; all
/// other rows are blanked and disabled.
/// </summary>
public class RulaDestinationListPage : AbstractGetSetListPage
{
	public const int NumPerPage = 6;

	public RulaDestinationListPage()
	{
	}

	public object GetRulaDestinationData(int index)
	{
		// Returns the destination value that MagicSpellUtility gives for the index.
		return MagicSpellUtility.GetRulaDestination(index);
	}

	public override bool SetListDataOne(ListDataOne orginalDat, AbstractGetSetListPage.GetSourceData getDat, int getDatIndex, int currentIndex)
	{
		bool result = false;
		int num = (int)getDat(getDatIndex);
		ListRulaDestinationOne listRulaDestinationOne = orginalDat as ListRulaDestinationOne;
		// Returns false and leaves the entry unchanged when it is not a ListRulaDestinationOne.
		if (listRulaDestinationOne != null)
		{
			listRulaDestinationOne.item_no = num;
			listRulaDestinationOne.optValue = 0;
			listRulaDestinationOne.optIndex = currentIndex;
			result = true;
		}
		return result;
	}

	public override bool SetListDataNone(ListDataOne orginalDat)
	{
		// Empty slots are reset through Init rather than by setting marker values.
		orginalDat.Init();
		return true;
	}

	public override bool SetUIRadioButtonFromListDataOne(UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag, ListPageOne dat, int dataIndex)
	{
		bool result = false;
		if (listItemTag == null)
		{
			return result;
		}
		UILabel uILabel = listItemTag.textList[0];
		UISprite uISprite = listItemTag.spriteList[0];
		ListRulaDestinationOne listRulaDestinationOne = null;
		if (dat != null)
		{
			listRulaDestinationOne = (dat.GetData(dataIndex) as ListRulaDestinationOne);
		}
		if (listRulaDestinationOne != null)
		{
			setArea.listItemsOpt[dataIndex] = listRulaDestinationOne.item_no;
			setArea.listItemsIndex[dataIndex] = listRulaDestinationOne.optIndex;
			int item_no = listRulaDestinationOne.item_no;
			// A zero or negative item_no is treated as no destination.
			if (0 < item_no)
			{
				uILabel.text = MagicSpellUtility.GetRulaMapTitle(item_no);
				uISprite.spriteName = MagicSpellUtility.GetLuraIconName(item_no);
				uISprite.enabled = true;
				setArea.ListItemEnable(dataIndex, true);
			}
			else
			{
				uILabel.text = string.Empty;
				uISprite.enabled = false;
				setArea.ListItemEnable(dataIndex, false);
			}
			result = true;
		}
		else
		{
			// Missing data also gives an empty, disabled row and returns true.
			uILabel.text = string.Empty;
			uISprite.enabled = false;
			setArea.ListItemEnable(dataIndex, false);
			result = true;
		}
		return result;
	}
}
