using System.Collections.Generic;
using System.Threading.Tasks;
using ApiResults;

/// <summary>
/// The main program's name for Common's FileTransferClient upload.
/// </summary>
public static class UploadService
{
    public static async Task<ApiResult> UploadFileAsync(string filePath, Dictionary<string, string> param) => ApiClient.ToResult(await FileTransferClient.UploadFileAsync(filePath, param));
}
