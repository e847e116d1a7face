/*
 * Exists only when ads are on. On destroy it sends the store-exit content request if DoShop was
 * not called since Start; otherwise it destroys that requester.
 */
using UnityEngine;

public class ShoppingMonitor : MonoBehaviour{

	public PlayHaven.PlayHavenContentRequester store_exit_without_purchase;

	public static void DoShop() {
		doShop = true;
	}

	private static bool doShop;

	void Awake() {

		if (!DocumentObject.instance.document.ad) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(store_exit_without_purchase);

	}

	void Start() {

		doShop = false;

	}

	void OnDestroy() {

		if (!doShop && store_exit_without_purchase && DocumentObject.instance.document.ad) {
			store_exit_without_purchase.Request();
		}
		else {
			Destroy(store_exit_without_purchase);
		}
	}

}
