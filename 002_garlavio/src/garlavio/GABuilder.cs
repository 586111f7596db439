/*
 * Fluent builder over the shared Google Analytics client. A static Build method starts a new hit
 * on Manager.Client. Add and AddPurchaseProduct or AddRefundProduct then set fields on that same
 * pending hit, and Send dispatches it. The builder has no state of its own, so the calls must run
 * build, add, send for one hit before the next hit is built.
 */
using UnityEngine;

using SA.Analytics.Google;

namespace garlavio {
	public class GABuilder {
		const string ECOMMERCE_EVENT_CATE = "Ecommerce";
		const string PURCHASE_ACTION = "purchase";
		const string REFUND_ACTION = "Refund";

		/// <summary>
		/// The private constructor means instances come only from BuildScreen or BuildEvent, which
		/// both start a hit first.
		/// </summary>
		private GABuilder() {}

		public static GABuilder BuildScreen(string name) {
			Manager.Client.CreateHit(HitType.SCREEN_VIEW);
			Manager.Client.SetScreenName(name);

			return new GABuilder();
		}

		/// <summary>
		/// The label defaults to null and the value to 1, which is how MyGA calls it.
		/// </summary>
		public static GABuilder BuildEvent(string cate, string action, string label = null, int value = 1) {
			Manager.Client.CreateHit(HitType.EVENT);
			Manager.Client.SetEventCategory(cate);
			Manager.Client.SetEventAction(action);
			Manager.Client.SetEventLabel(label);
			Manager.Client.SetEventValue(value);

			return new GABuilder();
		}

		public GABuilder Add(CustomMetric metric, int value) {
			Manager.Client.SetCustomMetric(metric.index, value);

			return this;
		}

		public GABuilder Add(CustomDimension dimension, string value) {
			Manager.Client.SetCustomDimension(dimension.index, value);

			return this;
		}


		public GABuilder AddPurchaseProduct(string name, string sku = null, string cate = null) {
			Manager.Client.SetProductAction(PURCHASE_ACTION);
			// Product fields are written to slot 1, so a hit carries one product.
			Manager.Client.SetProductSKU(1, sku);
			Manager.Client.SetSetProductName(1, name);
			Manager.Client.SetProductCategory(1, cate);

			return this;
		}

		public GABuilder AddRefundProduct(string name, string sku = null, string cate = null) {
			// Overwrites the current hit's event category and action with the refund values and
			// marks the hit as non-interaction.
			Manager.Client.SetEventCategory(ECOMMERCE_EVENT_CATE);
			Manager.Client.SetEventAction(REFUND_ACTION);
			Manager.Client.SetProductAction(REFUND_ACTION);
			Manager.Client.SetNonInteractionFlag();
			Manager.Client.SetProductSKU(1, sku);
			Manager.Client.SetSetProductName(1, name);

			return this;
		}

		public void Send() {
			Manager.Client.Send();
		}
	}
}
