/// <summary>What the bank's keypad does with the amount: deposit or withdraw; None before a choice.</summary>
public enum eBankMode
{
	None = -1,
	Deposit,
	Withdraw,
}
