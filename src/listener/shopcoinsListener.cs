/*
 * Declares a single no-argument callback, onSuccessPurchase, for implementers.
 */
namespace listener
{
	public interface shopcoinsListener
	{
		void onSuccessPurchase();
	}
}
