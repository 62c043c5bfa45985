/*
 * Android notification scheduling precision: inexact, exact, or exact even while idle.
 */
namespace Assets.External_Assets.NotificationsAndroid {


	public enum NotificationExecuteMode {

		Inexact, Exact, ExactAndAllowWhileIdle

	}
}
