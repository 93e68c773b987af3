// Stand-in for the Umeng analytics SDK (Umeng.GA): each call is only logged with its values.
using UnityEngine;

namespace Umeng
{
	public class GA
	{
		public enum PaySource { AppStore }

		public enum BonusSource { Source5 }

		/// <summary>
		/// Only logs here, unlike the Umeng SDK, which records each call as an analytics event.
		/// </summary>
		public static void Pay(double cash, PaySource source, double coin)
		{
			Debug.Log("Umeng.GA.Pay cash=" + cash + " source=" + source + " coin=" + coin);
		}

		public static void Use(string item, int amount, double price)
		{
			Debug.Log("Umeng.GA.Use item=" + item + " amount=" + amount + " price=" + price);
		}

		public static void Bonus(double coin, BonusSource source)
		{
			Debug.Log("Umeng.GA.Bonus coin=" + coin + " source=" + source);
		}

		public static void FinishLevel(string level)
		{
			Debug.Log("Umeng.GA.FinishLevel " + level);
		}

		public static void FailLevel(string level)
		{
			Debug.Log("Umeng.GA.FailLevel " + level);
		}
	}
}
