/*
 * Callback receiving a result; since R must implement Result, its getStatus is always available.
 */
namespace Com.Google.Android.Gms.Common.Api {

	public interface ResultCallback<R>
		where R : Com.Google.Android.Gms.Common.Api.Result {

		void onResult (R arg_Result_1);
	}
}
