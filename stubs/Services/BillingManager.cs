// Stand-in for the billing service (CylaLin.BillingManager, the store's in-app purchases of coin
// packs). The real service isn't rebuilt here: no store answers, so every purchase is refused
// unpaid and nothing is credited.
using System.Collections;
using UnityEngine;

namespace CylaLin
{
	public class BillingManager : MonoBehaviour
	{
		public static BillingManager instance;

		public bool connected = true;
		public float secondsToAnswer = 1f;
		public GameObject purchasingProcessPopupPrefab;

		public string priceOfCoinpackSmallest;
		public string priceOfCoinpackSmall;
		public string priceOfCoinpackMiddle;
		public string priceOfCoinpackBig;
		public string priceOfCoinpackLarge;
		public string currencyCode;

		void Awake()
		{
			Singleton();
		}

		void Singleton()
		{
			if (instance == null)
			{
				instance = this;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				DestroyImmediate(gameObject);
			}
		}

		public bool IsConnected()
		{
			return connected;
		}

		public void TryReconnect()
		{
			connected = true;
		}

		public void PurchaseCoinpackSmallest()
		{
			StartCoroutine(Coroutine_Purchase("coinpack smallest"));
		}

		public void PurchaseCoinpackSmall()
		{
			StartCoroutine(Coroutine_Purchase("coinpack small"));
		}

		public void PurchaseCoinpackMiddle()
		{
			StartCoroutine(Coroutine_Purchase("coinpack middle"));
		}

		public void PurhcaseCoinpackBig()
		{
			StartCoroutine(Coroutine_Purchase("coinpack big"));
		}

		public void PurchaseCoinPackLarge()
		{
			StartCoroutine(Coroutine_Purchase("coinpack large"));
		}

		/// <summary>
		/// The popup shows for secondsToAnswer (a second) while the store "answers", then the store
		/// refuses the payment and the popup is closed.
		/// </summary>
		IEnumerator Coroutine_Purchase(string _product)
		{
			GameObject _popup = Instantiate(purchasingProcessPopupPrefab, Vector3.zero, Quaternion.identity);

			yield return new WaitForSeconds(secondsToAnswer);

			Debug.Log("billing: the store refused the payment for " + _product + "; nothing is credited");

			if (_popup != null)
			{
				_popup.SendMessage("DestroyPopup");
			}
		}
	}
}
