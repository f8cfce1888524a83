/*
 * Wraps each server endpoint in a static method. The method builds a relative path with a query
 * string, passes it to the IDataService that DependencyService resolves, and returns the
 * deserialized result. The contact key, push user id and device details come from
 * LocalApplicationSettings and IDeviceInfo. Failure handling differs by method: some catch
 * exceptions and return false, 0 or an empty array, registration and SMS also show a MessageBox,
 * and the rest let data-service exceptions reach the caller. Apart from the cached service, no
 * method keeps any state.
 */
using Brimelio.MobileApp.Beauty.Interfaces;
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Beauty.Views;
using Brimelio.MobileApp.Shared.Models;
using Microsoft.AppCenter.Crashes;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Services
{
    public class DataService
    {
        static IDataService mainDataService;
        /// <summary>
        /// Resolved on first access and cached in the static field. If DependencyService returns
        /// null, the next access tries to resolve it again.
        /// </summary>
        public static IDataService MainDataService
        {
            get
            {
                if (mainDataService == null)
                {

                    mainDataService = DependencyService.Get<IDataService>();
                }

                return mainDataService;
            }
        }

        /// <summary>
        /// Being async void, this cannot be awaited, so callers continue before the post completes.
        /// It does nothing while no contact key is stored.
        /// </summary>
        public static async void SetOneSignalUserId()
        {
            if (string.IsNullOrEmpty(LocalApplicationSettings.Instance.ContactKey))
                return;

            var controllerSetDeviceId = $"/api/applicationuser/SetOneSignalUserId";
            var deviceInfo = DependencyService.Get<IDeviceInfo>();
            // When no push user id is stored, Guid.Empty's string form is sent instead. DeviceInfo
            // joins version, name and OS version with semicolons, for example "1.0;MyPhone;10".
            await MainDataService.PostDataAsync(
                controllerSetDeviceId, new
                {
                    LocalApplicationSettings.Instance.ContactKey,
                    OneSignalUserId = LocalApplicationSettings.Instance.OneSignalUserId ?? Guid.Empty.ToString(),
                    DeviceInfo = deviceInfo.ApplicationVersion + ";" + deviceInfo.Name + ";" + deviceInfo.OSVersion
                });
        }

        public static async Task<ContactDto> GetApplicationUserAsync(string uniqueCode)
        {
            // A null or empty code returns null without sending any request.
            if (string.IsNullOrEmpty(uniqueCode))
                return null;

            var endPoint = $"/api/applicationuser/GetApplicationUser?uniqueCode=" + uniqueCode;

            return await MainDataService.GetDataAsync<ContactDto>(endPoint);
        }

        public static async Task<byte[]> GetApplicationUserPhotoAsync(Guid contactBaseKey)
        {
            var endPoint = $"/api/applicationuser/GetApplicationUserPhoto?contactBaseKey={contactBaseKey}";

            return await MainDataService.GetDataAsync<byte[]>(endPoint);
        }

        public static async Task<bool> SetApplicationUserPhotoAsync(Guid contactBaseKey, MultipartFormDataContent content)
        {
            var result = false;
            try
            {
                // Any exception is written to the console and the method returns false, so false
                // covers both a failed post and a false result from the service.
                result = await MainDataService.PostDataAsync(
                    $"/api/applicationuser/SetApplicationUserPhoto?contactBaseKey={contactBaseKey}",
                    (HttpContent)content, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return result;
        }

        public static async Task<WarrantyServiceDto[]> GetWarrantyServiceListAsync(Guid contactBaseKey)
        {
            var endPoint = $"/api/applicationuser/GetWarrantyServiceList?contactBaseKey={contactBaseKey}";

            return await MainDataService.GetDataAsync<WarrantyServiceDto[]>(endPoint);
        }

        /// <summary>
        /// imageSize is passed through unchanged as a query parameter.
        /// </summary>
        public static async Task<MobileAppImageDto> GetApplicationImage(string imageName, int imageSize)
        {
            var endPoint = $"/api/applicationsettings/GetImage?imageName={imageName}&imageSize={imageSize}";

            return await MainDataService.GetDataAsync<MobileAppImageDto>(endPoint);
        }

        public static async Task<MobileAppImageDto> GetApplicationImageSize(string imageName)
        {
            var endPoint = $"/api/applicationsettings/GetImageSize?imageName=" + imageName;

            return await MainDataService.GetDataAsync<MobileAppImageDto>(endPoint);
        }

        /// <summary>
        /// Any exception is swallowed here, so callers get an empty array instead of an error. A
        /// null result from the service is still returned as null.
        /// </summary>
        public static async Task<MobileAppBeautyImageCategoryDto[]> GetCreationCategories()
        {
            try
            {
                var endPoint = $"/api/beautyimagecreation/GetImageCategories";

                return await MainDataService.GetDataAsync<MobileAppBeautyImageCategoryDto[]>(
                    endPoint);
            }
            catch (Exception ex)
            {
                // The message is read into a local variable that is never used afterwards.
                var exMsg = ex.Message;
            }

            return new MobileAppBeautyImageCategoryDto[0];
        }

        public static async Task<MobileAppBeautyImageDto[]> GetImageObjectsFromCategory(int mobileAppBeautyImageCategoryID)
        {
            var endPoint =
                $"/api/beautyimagecreation/GetImageObjectsFromCategory?mobileAppBeautyImageCategoryID=" + mobileAppBeautyImageCategoryID;

            return await MainDataService.GetDataAsync<MobileAppBeautyImageDto[]>(
                endPoint);
        }

        public static async Task<MobileAppBeautyImageDto> GetImageThumbnail(int id, long size)
        {
            var endPoint =
                $"/api/beautyimagecreation/GetImageThumbnail?id={id}&size={size}";

            return await MainDataService.GetDataAsync<MobileAppBeautyImageDto>(endPoint);
        }

        public static async Task<MobileAppBeautyImageDto> GetFullImage(int id)
        {
            var endPoint =
                $"/api/beautyimagecreation/GetFullImage?id={id}";

            return await MainDataService.GetDataAsync<MobileAppBeautyImageDto>(endPoint);
        }

        public static async Task<MobileAppBeautyServiceCategoryDto[]> GetServiceCategories()
        {
            var endPoint =
                $"/api/beautyservicecontroller/GetCategories";

            return await MainDataService.GetDataAsync<MobileAppBeautyServiceCategoryDto[]>(
                endPoint);
        }

        public static async Task<MobileAppBeautyServiceDto[]> GetServices(int categoryId)
        {
            // Every call sends this same fixed lastModifiedOn, no matter what was loaded before.
            var lastModifiedOn = "1900-01-01T00:00:00";

            var endPoint =
                $"/api/beautyservicecontroller/GetServices?categoryId={categoryId}&lastModifiedOn={lastModifiedOn}";

            return await MainDataService.GetDataAsync<MobileAppBeautyServiceDto[]>(
                endPoint);
        }

        /// <summary>
        /// An empty or null filter returns an empty array without a request.
        /// </summary>
        public static async Task<MobileAppBeautyServiceDto[]> GetServicesFiltered(string nameFilter)
        {
            if (string.IsNullOrEmpty(nameFilter))
                return new MobileAppBeautyServiceDto[0];

            // The filter is URI-escaped, so "nail care" is sent as "nail%20care".
            var endPoint =
                $"/api/beautyservicecontroller/GetServicesFiltered?nameFilter=" + Uri.EscapeDataString(nameFilter);

            return await MainDataService.GetDataAsync<MobileAppBeautyServiceDto[]>(
                endPoint);
        }

        public static async Task<MobileAppBeautyContactDto> GetContact()
        {
            var endPoint =
                $"/api/beautycontactcontroller/GetContact";

            return await MainDataService.GetDataAsync<MobileAppBeautyContactDto>(
                endPoint);
        }

        public static async Task<MobileAppBeautyContactLocationDto[]> GetContactLocations()
        {
            var endPoint =
                $"/api/beautycontactcontroller/GetContactLocations";

            return await MainDataService.GetDataAsync<MobileAppBeautyContactLocationDto[]>(
                endPoint);
        }

        public static async Task<BonusPointBalanceDto[]> GetBonusPointBalance(Guid contactBaseKey, DateTime beginDate, DateTime endDate)
        {
            // Both dates are formatted with Static.DBDateTime before they go into the query.
            var endPoint =
                $@"/api/transactioncontroller/GetBonusPointBalance?contactBaseKey={contactBaseKey}
                        &beginDate={Static.DBDateTime(beginDate)}&endDate={Static.DBDateTime(endDate)}";

            return await MainDataService.GetDataAsync<BonusPointBalanceDto[]>(
                endPoint);
        }

        /// <summary>
        /// Builds its query the same way as GetBonusPointBalance, with the contact key and two
        /// dates formatted by Static.DBDateTime.
        /// </summary>
        public static async Task<TransactionHistoryDto[]> GetTransactionHistory(Guid contactBaseKey, DateTime beginDate, DateTime endDate)
        {
            var endPoint =
                $@"/api/transactioncontroller/GetTransactionHistory?contactBaseKey={contactBaseKey}
                        &beginDate={Static.DBDateTime(beginDate)}&endDate={Static.DBDateTime(endDate)}";

            return await MainDataService.GetDataAsync<TransactionHistoryDto[]>(
                endPoint);
        }

        /// <summary>
        /// Identifies the transaction by both the contact key and the bill payment key.
        /// </summary>
        public static async Task<TransactionDto[]> GetTransactionDetails(Guid contactBaseKey, Guid billPaymentBaseKey)
        {
            var endPoint = $"/api/transactioncontroller/GetTransactionDetails?contactBaseKey={contactBaseKey}&billPaymentBaseKey={billPaymentBaseKey}";

            return await MainDataService.GetDataAsync<TransactionDto[]>(endPoint);
        }

        public static async Task<int> GetBonusPointBalanceSoldAtDate(Guid contactBaseKey, DateTime referenceDate)
        {
            // The reference date is formatted with Static.DBDateTime, and the service's int result
            // is returned unchanged.
            var endPoint = $"/api/transactioncontroller/GetBonusPointBalanceSoldAtDate?contactBaseKey={contactBaseKey}&referenceDate={Static.DBDateTime(referenceDate)}";
            return await MainDataService.GetDataAsync<int>(endPoint);
        }

        public static async Task<int> GetUnreadMessageHistoryCount(Guid contactKey)
        {
            var endPoint = $"/api/applicationuser/GetUnreadMessageHistoryCount?contactBaseKey={contactKey}";

            return await MainDataService.GetDataAsync<int>(endPoint);
        }

        public static async Task<ContactOneSignalMessageDto> GetLastUnreadMessage(Guid contactKey)
        {
            var endPoint = $"/api/applicationuser/GetLastUnreadMessage?contactBaseKey={contactKey}";

            return await MainDataService.GetDataAsync<ContactOneSignalMessageDto>(endPoint);
        }

        /// <summary>
        /// With the defaults, startFrom and length are both sent as 0.
        /// </summary>
        public static async Task<ContactOneSignalMessageDto[]> GetMessageHistory(
            int startFrom = 0,
            int length = 0)
        {
            // Skips the request and returns an empty array when the stored contact key equals
            // Guid.Empty's string form.
            if (LocalApplicationSettings.Instance.ContactKey == Guid.Empty.ToString())
                return Enumerable.Empty<ContactOneSignalMessageDto>().ToArray();

            var endPoint = $@"/api/applicationuser/GetMessageHistory?contactBaseKey={LocalApplicationSettings.Instance.ContactKey}&startFrom={startFrom}&length={length}";

            return await MainDataService.GetDataAsync<ContactOneSignalMessageDto[]>(endPoint);
        }

        public static async Task MarkMessageAsRead()
        {
            if (LocalApplicationSettings.Instance.ContactKey == Guid.Empty.ToString())
                return;

            var endPoint = $"/api/applicationuser/MarkMessageAsRead";
            // Sends only the contact key, so the request names no single message.
            await MainDataService.PostDataAsync(endPoint, new
            {
                LocalApplicationSettings.Instance.ContactKey
            });
        }

        public static async Task<UserEvaluationReasonTypeDto[]> GetUserEvaluationReasonType()
        {
            var endPoint = $"/api/userevaluation/GetUserEvaluationType";

            return await MainDataService.GetDataAsync<UserEvaluationReasonTypeDto[]>(
                endPoint);
        }

        public static async Task<UserEvaluationDto[]> GetUserEvaluationUnprocessedTransaction(Guid contactBaseKey)
        {
            var endPoint = $"/api/userevaluation/GetUserEvaluationTransaction?contactKey={contactBaseKey}";
            return await MainDataService.GetDataAsync<UserEvaluationDto[]>(
                endPoint);
        }

        /// <summary>
        /// Returns true once the post completes without throwing, and the post's own result is
        /// ignored. Any exception turns into false.
        /// </summary>
        public static async Task<bool> UserEvaluationPost(UserEvaluationBasePostDto data)
        {
            var endPoint = $"/api/userevaluation/UserEvaluationPost";
            try
            {
                await MainDataService.PostDataAsync(endPoint, data);
            }
            catch (ApiException ex)
            {
                ex.ToString();
                return false;
            }
            catch (Exception ex)
            {
                var exMsg = ex.Message;
                return false;
            }

            return true;
        }

        public static async Task<Shared.Helpers.Static.AccountRegistrationResponse> AccountRegistrationPost(ContactDto data)
        {
            var endPoint = $"/api/applicationuser/AccountRegistration_V2";

            try
            {
                await MainDataService.PostDataAsync(endPoint, data, true);
            }
            catch (ApiException ex)
            {
                // The first custom error carries a numeric code in Item1 and the text for the user
                // in Item2. For example, Item1 "3" is returned as response value 3 after Item2 is
                // shown. If Item1 is not numeric, Int16.Parse throws from inside this catch block,
                // and the exception reaches the caller.
                if (ex.CustomErrors.Count > 0)
                {
                    var errorCode = (Shared.Helpers.Static.AccountRegistrationResponse)(
                         Int16.Parse(ex.CustomErrors[0].Item1));
                    await MessageBox.Instance.ShowAsyncTask(ex.CustomErrors[0].Item2);
                    return errorCode;
                }
                else if (ex.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    // Shows the first error message; FirstOrDefault yields null when the list is
                    // empty.
                    await MessageBox.Instance.ShowAsyncTask(ex.Errors.FirstOrDefault());
                }

                return Shared.Helpers.Static.AccountRegistrationResponse.Error;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                await MessageBox.Instance.ShowAsyncTask("Conexiunea la internet nu este valida.");
                return Shared.Helpers.Static.AccountRegistrationResponse.Error;
            }

            return Shared.Helpers.Static.AccountRegistrationResponse.Ok;
        }

        /// <summary>
        /// Returns only the first survey, or null when the service returns null or an empty array.
        /// </summary>
        public static async Task<SurveyDto> GetSurveyList(Guid contactKey)
        {
            var endPoint = $"/api/applicationuser/GetSurveyList?contactBaseKey={contactKey}";
            var surveys = await MainDataService.GetDataAsync<SurveyDto[]>(endPoint);

            if (surveys != null && surveys.Length > 0)
                return surveys[0];

            return null;
        }

        public static async Task SetSurveyAsRead(SurveyDto survey)
        {
            // The survey must not be null, because its keys are read before any request is sent.
            // The post carries no body.
            var endPoint = $"/api/applicationuser/SetSurveyAsRead?contactBaseKey={survey.ContactBaseKey}&surveyID={survey.ID}";
            await MainDataService.PostDataAsync(endPoint, (HttpContent)null, false);
        }

        /// <summary>
        /// The service's response text is parsed as a short. Any failure, including a response that
        /// is not numeric, leaves the result at 0, so 0 is returned both on failure and when the
        /// server itself answers 0.
        /// </summary>
        public static async Task<short> SendCodeSMS(string mobilePhone)
        {
            short sentCode = 0;

            var endPoint = $"/api/applicationuser/SendCodeSMS_V2?mobilePhone=" + mobilePhone;
            try
            {
                sentCode = Int16.Parse(await MainDataService.PostDataAsync(endPoint, "0", true));
            }
            catch (ApiException ex)
            {
                // Only a BadRequest shows its first error to the user; other API errors return 0
                // silently.
                if (ex.StatusCode == System.Net.HttpStatusCode.BadRequest)
                    await MessageBox.Instance.ShowAsyncTask(ex.Errors.FirstOrDefault());
            }
            catch (Exception ex)
            {
                Console.Write(ex.ToString());
            }

            return sentCode;
        }

        /// <summary>
        /// Returns false without a request when no contact key is stored, and false on any
        /// exception.
        /// </summary>
        public static async Task<bool> SetApplicationUserBirthDate(DateTime birthDate)
        {
            if (string.IsNullOrEmpty(LocalApplicationSettings.Instance.ContactKey))
                return false;

            try
            {
                var endPoint = $"/api/applicationuser/SetApplicationUserBirthDate";
                // Formats the date as zero-padded year-month-day, independent of culture. For
                // example, 7 March 1990 becomes "1990-03-07".
                string sBirthDate = $"{birthDate.Year:0000}-{birthDate.Month:00}-{birthDate.Day:00}";
                await MainDataService.PostDataAsync(
                    endPoint, new
                    {
                        LocalApplicationSettings.Instance.ContactKey,
                        BirthDate = sBirthDate
                    });
            }
            catch (ApiException ex)
            {
                Console.Write(ex.ToString());
                return false;
            }
            catch (Exception ex)
            {
                Console.Write(ex.ToString());
                return false;
            }

            return true;
        }

        public static async Task<string> GetExternalToken(string mobilePhone)
        {
            // The phone number is appended to the query without escaping.
            var endPoint = $"/api/applicationuser/GetExternalToken?mobilePhone=" + mobilePhone;
            return await MainDataService.GetDataAsync<string>(endPoint);
        }

        public static async Task<bool> RemoveAccount(string fullName, string mobilePhone)
        {
            // Both values are URI-escaped. Uri.EscapeDataString throws on null, so a null argument
            // fails before any request is sent.
            var endPoint = $"/api/applicationuser/RemoveAccount?fullName=" + Uri.EscapeDataString(fullName) + "&mobilePhone=" + Uri.EscapeDataString(mobilePhone);
            return await MainDataService.GetDataAsync<bool>(endPoint);
        }
    }
}
