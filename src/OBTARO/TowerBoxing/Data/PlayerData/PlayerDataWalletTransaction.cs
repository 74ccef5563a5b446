/*
 * One signed wallet ledger entry. The parameterless constructor yields a zero-value entry.
 */
namespace OBTARO.TowerBoxing.Data.PlayerData
{
	class PlayerDataWalletTransaction
	{
		[SerializeThis]
		int				_value;
		
		public PlayerDataWalletTransaction(int value)
		{
			_value = value;
		}
		
		public PlayerDataWalletTransaction()
		{
			_value = 0;
		}
		public int Value
		{
			get { return _value; }
		}
	}
}
