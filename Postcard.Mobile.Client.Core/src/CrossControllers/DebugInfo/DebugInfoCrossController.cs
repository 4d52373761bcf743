/*
 * Collects the cached user's email and device details from settings and a device info provider. It
 * returns them either as a list of display items for the view model or as a JSON file for sending
 * by email. Both methods read the same sources but are independent; ConfigureViewModel needs a
 * view model already assigned.
 */
using System.IO;
using System.Collections.Generic;

using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.DebugInfo;

using Postcard.Mobile.Tools.Extensions;
using Postcard.Mobile.Api.Client.Http.Interfaces;

namespace Postcard.Mobile.Client.Core.CrossControllers.DebugInfo
{
    public class DebugInfoCrossController
        : BaseCrossController<DebugInfoViewModel>
    {
        #region Computed properties
        IUserInfosSettings UserInfosSettings { get; }
        IDeviceInfoProvider DeviceInfoProvider { get; set; }
        DebugInfoBindingModel BindingModel { get; set; }
        #endregion Computed properties

        #region Constructors
        public DebugInfoCrossController(IUserInfosSettings userInfosSettings, IDeviceInfoProvider deviceInfoProvider)
            : base()
        {
            UserInfosSettings = userInfosSettings;
            DeviceInfoProvider = deviceInfoProvider;
        }
        #endregion Constructors

        #region Public methods

        public void ConfigureViewModel()
        {
            var items = new List<DebugInfoItemViewModel>();

            UserInfos currentUser = UserInfosSettings.CachedUserInfos;
            // With no cached user the email row is left out, so the list has four items instead of
            // five.
            if (currentUser is not null)
            {
                items.Add(new DebugInfoItemEmail() { Detail = currentUser.Email });
            }

            items.Add(new DebugInfoItemDevice() { Detail = DeviceInfoProvider.Device });
            items.Add(new DebugInfoItemPhoneId() { Detail = DeviceInfoProvider.PhoneId });
            items.Add(new DebugInfoItemOS() { Detail = DeviceInfoProvider.OSVersion });
            items.Add(new DebugInfoItemVersionNumber() { Detail = DeviceInfoProvider.AppVersionBuild });

            // Replaces the whole list rather than adding to it, so repeated calls do not duplicate
            // rows.
            ViewModel.DebugInfoItemsViewModel = items;
        }

        public string GetEmailContent()
        {
            UserInfos userInfos = UserInfosSettings.CachedUserInfos;
            // Unlike the display list, the email field is always present, as an empty string when
            // no user is cached; the model is also kept in BindingModel.
            BindingModel = new DebugInfoBindingModel()
            {
                Device = DeviceInfoProvider.Device,
                Email = userInfos is null ? "" : userInfos.Email,
                OS = DeviceInfoProvider.OSVersion,
                PhoneId = DeviceInfoProvider.PhoneId,
                VersionNumber = DeviceInfoProvider.AppVersionBuild
            };

            var jsonContent = BindingModel.ToJson();

            var pathFileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments),
                             "debugInfo.json");

            // Overwrites any earlier debugInfo.json in the documents folder; the caller gets the
            // file path, not the JSON text.
            File.WriteAllText(pathFileName, jsonContent);
            return pathFileName;
        }
        #endregion
    }
}
