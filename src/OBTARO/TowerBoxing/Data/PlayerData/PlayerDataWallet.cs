/*
 * Keeps coins as a ledger of signed transactions instead of one number. Adds append positive
 * entries, spends append negative ones, and Balance sums the ledger every time it is read.
 */
using System.Collections.Generic;

namespace OBTARO.TowerBoxing.Data.PlayerData
{
	public class PlayerDataWallet
	{
		[SerializeThis]
		List<PlayerDataWalletTransaction>	_transactions;
		
		public PlayerDataWallet(int startingBalance) : this()
		{
			_transactions.Add(new PlayerDataWalletTransaction(startingBalance));
		}
		
		public PlayerDataWallet()
		{
			_transactions		= new List<PlayerDataWalletTransaction>();
		}
		
		public void Destroy()
		{
			_transactions.Clear();
		}
		
		public void AddCoins(int value)
		{
			_transactions.Add(new PlayerDataWalletTransaction(value));
		}
		
		/// <summary>
		/// Example: with a balance of 50, spending 30 appends -30 and leaves 20, while spending 60
		/// returns false and adds nothing.
		/// </summary>
		public bool UseCoins(int value)
		{
			if (Balance >= value)
			{
				_transactions.Add(new PlayerDataWalletTransaction(-value));
				return true;
			}
			
			return false;
		}
		
		public int Balance
		{
			get { 
				int balance = 0;
				for (int i = 0; i < _transactions.Count; i++)
				{
					balance += _transactions[i].Value;
				}

				// A negative sum is reported as zero.
				if (balance < 0)
				{
					balance 	= 0;
				}
				return balance; 
			}
		}
	}
}
