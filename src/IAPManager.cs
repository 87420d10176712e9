using UnityEngine;
using AppStore;

/// <summary>
/// Sells the shop's items through the app store; a purchase or a restore answers through a
/// callback.
/// </summary>
public class IAPManager : MonoSingleton<IAPManager>
{
	// AppAnalytics.AdbrixPurchase indexes its arrays in this order.
	public enum PID_KIND
	{
		PID_hint_5 = 0,
		PID_hint_15,
		PID_hint_Unlimit,
		PID_no_ads,
	}

	public delegate void OnPurchaseReturn(bool bSuccess, PID_KIND kind);

	private string[] m_strProductIDs = { "sudoku_hint_5", "sudoku_hint_15", "sudoku_hint_unlimit", "sudoku_no_ads" };
	private bool m_bInit = false;

	public void InitIAP()
	{
		if (m_bInit)
			return;

		// 힌트는 소모성, 무한 힌트와 광고 제거는 복구 가능
		for (int i = 0; i < m_strProductIDs.Length; i++)
			Store.AddProduct(m_strProductIDs[i], i <= (int)PID_KIND.PID_hint_15);

		m_bInit = true;
	}

	public string GetPrice(PID_KIND kind)
	{
		return Store.GetPrice(m_strProductIDs[(int)kind]);
	}

	public void BuyProduct(PID_KIND kind, OnPurchaseReturn onReturn)
	{
		Store.Purchase(m_strProductIDs[(int)kind], (bool bPaid) => onReturn(bPaid, kind));
	}

	public void RestorePurchase(OnPurchaseReturn onReturn)
	{
		Store.Restore((string[] ids) => {
			foreach (string id in ids)
				onReturn(true, (PID_KIND)System.Array.IndexOf(m_strProductIDs, id));
		});
	}
}
