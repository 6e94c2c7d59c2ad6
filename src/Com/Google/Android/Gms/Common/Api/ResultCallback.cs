/*
 * Declares a callback interface whose single method receives a Result-constrained value.
 */
namespace Com.Google.Android.Gms.Common.Api {
    public interface ResultCallback<R> where R : Result {
        void onResult(R arg_Result_1);
    }
}
