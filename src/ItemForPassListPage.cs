/// <summary>The list of a member's items to hand over: the tool list's rows.</summary>
public class ItemForPassListPage : ToolItemListPage
{
}
