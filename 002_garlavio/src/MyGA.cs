/*
 * Static analytics reporters. Each one builds a single hit through GABuilder, using the category
 * Game for play actions or UI for purchases, always with value 1, and sends it immediately.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using garlavio;

public class MyGA
{
	const string GAME_EVENT_CATE = "Game";
	const string UI_EVENT_CATE = "UI";

	const string CONGRATULATION_EVENT = "Congratulation";
	const string USE_UNDO = "Use Undo";
	const string USE_MAGIC = "Use Magic";
	const string USE_CLEAN = "Use Clean";
	const string OPEN_SHOP_EVENT = "Open Shop";
	const string PURCHASE_CLICKED_EVENT = "Purchase clicked";
	const string PURCHASE_COMPLETED_EVENT = "Purchase completed";
	const string PURCHASE_FAILED_EVENT = "Purchase failed";
	const string START_AGE_EVENT = "Start Age";

	public static void ReportScreen(string screenName) {
		GABuilder.BuildScreen(screenName).Send();
	}

	public static void ReportStartAge(int ageIndex) {
		// The age index is appended with no space, so age 2 is sent as the action "Start Age2".
		GABuilder.BuildEvent(GAME_EVENT_CATE, START_AGE_EVENT + ageIndex, null, 1).Send();
	}

	public static void ReportUsedUndo() {
		GABuilder.BuildEvent(GAME_EVENT_CATE, USE_UNDO, null, 1).Send();
	}

	public static void ReportUsedMagic() {
		GABuilder.BuildEvent(GAME_EVENT_CATE, USE_MAGIC, null, 1).Send();
	}

	public static void ReportUsedClean() {
		GABuilder.BuildEvent(GAME_EVENT_CATE, USE_CLEAN, null, 1).Send();
	}

	public static void ReportPurchaseClicked(string prodId) {
		// The product id goes into the label, e.g. "Clicked " plus the id, so the action stays
		// constant across products.
		GABuilder.BuildEvent(UI_EVENT_CATE, PURCHASE_CLICKED_EVENT, "Clicked " + prodId, 1).Send();
	}

	public static void ReportPurchaseCompleted(string prodId) {
		GABuilder.BuildEvent(UI_EVENT_CATE, PURCHASE_COMPLETED_EVENT, "Purchased " + prodId, 1).Send();
	}

	public static void ReportPurchaseFailed(Product product, PurchaseFailureReason reason) {
		// The label combines the product's definition id with the enum name of the failure reason.
		GABuilder.BuildEvent(UI_EVENT_CATE, PURCHASE_FAILED_EVENT, "Failed " + product.definition.id + " for " + reason.ToString(), 1).Send();
	}
}
