/*
 * Declares a result interface whose only member returns a status.
 */
namespace Com.Google.Android.Gms.Common.Api {
    public interface Result {
        Status getStatus();
    }
}
