/// <summary>
/// The campaign an unlimited-lives credit comes from (RYUnlimitedLivesManager.AddUnlimitedLives):
/// an item of a gift, as the other plain credits.
/// </summary>
public static class UnlockType
{
	public const int eItem = 0;
}
