/// <summary>
/// Told when the member a list command is used on has been chosen in the party select
/// (ListAndCharaSelectWindow.GetUseTargetPlayer gives it).
/// </summary>
public delegate void DecideTargetPartyCharacter();
