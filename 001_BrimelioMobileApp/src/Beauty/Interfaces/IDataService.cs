/*
 * Query-string keyed data access: typed GET, PUT and POST returning response text, raw HttpContent
 * POST returning success, connectivity check.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface IDataService
    {
        Task<T> GetDataAsync<T>(string query);
        Task<string> PutDataAsync<T>(string query, T dtoModel);

        /// <summary>
        /// throwApiException defaults to false, so callers opt in to exceptions.
        /// </summary>
        Task<string> PostDataAsync<T>(string query, T dtoModel, bool throwApiException = false);

        Task<bool> PostDataAsync(string query, HttpContent content, bool throwApiException = false);

        Task<bool> IsConnectedToService();
    }
}
