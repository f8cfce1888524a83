/*
 * Holds shared constants and small utilities: string settings for the server and outside services,
 * and helpers that dispose objects, read streams, shorten Guids and hash text. Its short-backed
 * enums are nested here, so other code reaches them through Static or a using static directive.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Brimelio.MobileApp.Shared.Helpers
{
    public static class Static
    {
        #region Server
        public const string SysAdminKey = "E39CBF4F-B1FA-E211-93F3-00155D1FA44E";
        public const string GalvorioAppId = "<galvorio-app-id>";
        public const string GalvorioClientId = "<galvorio-client-id>";
        public const string GalvorioClientSecret = "<galvorio-client-secret>";
        public const string OneSignalAppId = "<onesignal-app-id>";
        public const string GoogleProjectId = "<google-project-id>";
        public const string CustomErrorKey = "customError";
        public const string FacebookAppId = "<facebook-app-id>";
        public const string FacebookAppName = "Sample Salons";
        public const string ServiceUriString = "https://api.sample-salons.example/Brimelio.MobileApp.DataService";
        #endregion

        #region Authentificator settings

        public const string UserName = "webapi.samplesalons";
        public const string Password = "<password>";

        #endregion

        #region IP

        public const string ServerIPAddress = "203.0.113.10";

        #endregion


        /// <summary>
        /// Disposes the argument only if it implements IDisposable. A null argument, or any other
        /// object, passes through with no effect.
        /// </summary>
        public static void DisposeDisposable(object disposableObject)
        {
            var disposable = disposableObject as IDisposable;

            if (disposable != null)
            {
                disposable.Dispose();
            }

            disposableObject = null;
        }

        /// <summary>
        /// Returns null for a null stream. Otherwise it copies from the stream's current position
        /// to its end, then disposes the input, so the caller must not use that stream afterwards.
        /// If CopyTo throws, the exception propagates before the input is disposed.
        /// </summary>
        public static byte[] GetByteArrayFromStream(Stream stream)
        {
            byte[] result = null;

            if (stream != null)
            {
                using (var memoryStream = new MemoryStream())
                {
                    stream.CopyTo(memoryStream);
                    stream.Dispose();
                    result = memoryStream.ToArray();
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps the first 12 of the 32 hex digits and upper-cases them, so 1a2b3c4d-5e6f-... gives
        /// 1A2B3C4D5E6F. Two Guids that share those digits give equal codes.
        /// </summary>
        public static string GetUniqueCodeFromGuid(Guid input)
        {
            return input.ToString().Replace("-", String.Empty).Substring(0, 12).ToUpper();
        }

        /// <summary>
        /// Hashes the UTF-8 bytes and writes each of the 16 result bytes as two lowercase hex
        /// digits, giving 32 characters. A null input throws from GetBytes.
        /// </summary>
        public static string MD5Hash(string input)
        {
            StringBuilder hash = new StringBuilder();
            MD5CryptoServiceProvider md5provider = new MD5CryptoServiceProvider();
            byte[] bytes = md5provider.ComputeHash(new UTF8Encoding().GetBytes(input));

            for (int i = 0; i < bytes.Length; i++)
            {
                hash.Append(bytes[i].ToString("x2"));
            }
            return hash.ToString();
        }

        public enum GenderType : short
        {
            Male = 0,
            Female = 1
        }

        public enum SendCodeSMSResponse : short
        {
            Error = 0,
            NumberNotExist = 1,
            SmsSended = 2
        }

        public enum AccountRegistrationResponse : short
        {
            Error = 0,
            AlreadyFound = 1,
            Ok = 2,
            DuplicateEmail = 3
        }

        public enum UserEvaluationRoleType : short
        {
            User = 0,
            Administration = 1
        }
    }
}
