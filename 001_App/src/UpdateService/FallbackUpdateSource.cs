using Services;

namespace UpdateService
{
    /// <summary>
    /// Asks the server for the update description; null when it gives none.
    /// </summary>
    public class FallbackUpdateSource
    {
        public static UpdateResponse cyDN2KrDV7X()
        {
            var response = ServiceInvoker.InvokeSafe<UpdateResponse>("Version/GetUpdate", null);
            return response != null && response.IsSuccess() ? response.Data : null;
        }
    }
}
