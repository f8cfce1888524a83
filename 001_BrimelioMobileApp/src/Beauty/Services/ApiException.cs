/*
 * Turns a failed HTTP response into an exception that carries its status code and the error texts
 * parsed from its body. CreateApiException reads the body and fills the inherited Data dictionary,
 * which Errors and ToString read back. For a validation payload it also fills CustomErrors with
 * one field-and-message pair per key.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace Brimelio.MobileApp.Beauty.Services
{
    public class ApiException : Exception
    {
        public HttpResponseMessage Response { get; set; }

        public ApiException(HttpResponseMessage response)
        {
            Response = response;
            CustomErrors = new List<Tuple<string, string>>();
        }

        public HttpStatusCode StatusCode => Response.StatusCode;

        /// <summary>
        /// The factory puts only strings into Data, so the cast holds for exceptions it builds. The
        /// keys are ints 0..n-1 for validation errors and the body's own keys otherwise.
        /// </summary>
        public IEnumerable<string> Errors => Data.Values.Cast<string>().ToList();
        public List<Tuple<string, string>> CustomErrors { get; set; }

        public static ApiException CreateApiException(HttpResponseMessage response)
        {
            // Blocks on the body read, so the calling thread waits until the whole content has
            // arrived.
            var messageBody = response.Content.ReadAsStringAsync().Result;

            var anonymousType = new
            {
                Message = "",
                ModelState = new Dictionary<string, string[]>()
            };

            var result = new ApiException(response);

            // An empty body, or one that is not the JSON the API sends (a proxy's error page, say),
            // gives the exception without errors.
            try
            {
                var errorResult = JsonConvert.DeserializeAnonymousType(messageBody, anonymousType);

                if (errorResult?.ModelState != null)
                {
                    // Each entry becomes the key, ": " and its messages joined by ". ", or just
                    // the messages when the key is empty. For example {"Email": ["Required",
                    // "Invalid"]} gives "Email: Required. Invalid".
                    var errors = errorResult.ModelState.Select(kvp => $"{string.Join(". ", new[] { kvp.Key })}{(string.IsNullOrEmpty(kvp.Key) ? string.Empty : ": ")}{string.Join(". ", kvp.Value)}");
                    for (var i = 0; i < errors.Count(); i++)
                        result.Data.Add(i, errors.ElementAt(i));

                    foreach (var item in errorResult.ModelState)
                    {
                        // Only the first message of each key is kept in CustomErrors; Data keeps
                        // them all.
                        result.CustomErrors.Add(new Tuple<string, string>(item.Key, item.Value[0]));
                    }
                }
                else if (errorResult != null)
                {
                    // The body is read as a JSON object of string values here.
                    var errorResult2 = JsonConvert.DeserializeObject<Dictionary<string, string>>(messageBody);
                    foreach (var item in errorResult2)
                    {
                        result.Data.Add(item.Key, item.Value);
                    }
                }
            }
            catch (JsonException)
            {
            }

            return result;
        }



        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine(string.Format("Error Status Code: {0}", StatusCode.ToString()));
            builder.AppendLine("Errors:");
            foreach (var error in Errors)
            {
                builder.AppendLine("  " + error);
            }
            return builder.ToString();
        }
    }
}
