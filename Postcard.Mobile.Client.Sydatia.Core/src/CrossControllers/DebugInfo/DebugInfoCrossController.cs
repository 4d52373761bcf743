/*
 * DebugInfoCrossController collects device details from the device info provider and the email
 * from the cached user infos. It either fills the view model with one item per detail, or
 * serialises the same details to a JSON file and returns that file's path.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.DebugInfo;
using Postcard.Mobile.Tools.Extensions;
using System;
using System.Collections.Generic;
using System.IO;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.DebugInfo
{
	public class DebugInfoCrossController : BaseCrossController<DebugInfoViewModel>
	{
		IUserInfosSettings UserInfosSettings { get; }
		IDeviceInfoProvider DeviceInfoProvider { get; set; }
		DebugInfoBindingModel BindingModel { get; set; }

		public DebugInfoCrossController(IUserInfosSettings userInfosSettings, IDeviceInfoProvider deviceInfoProvider)
		{
			UserInfosSettings = userInfosSettings;
			DeviceInfoProvider = deviceInfoProvider;
		}

		/// <summary>
		/// Replaces the view model's item list each time it is called. The order is email, device,
		/// phone id, OS and app version, and the email item is added only when cached user infos
		/// exist.
		/// </summary>
		public void ConfigureViewModel()
		{
			var items = new List<DebugInfoItemViewModel>();
			UserInfos userInfos = UserInfosSettings.CachedUserInfos;
			if (userInfos != null)
			{
				items.Add(new DebugInfoItemEmail { Detail = userInfos.Email });
			}
			items.Add(new DebugInfoItemDevice { Detail = DeviceInfoProvider.Device });
			items.Add(new DebugInfoItemPhoneId { Detail = DeviceInfoProvider.PhoneId });
			items.Add(new DebugInfoItemOS { Detail = DeviceInfoProvider.OSVersion });
			items.Add(new DebugInfoItemVersionNumber { Detail = DeviceInfoProvider.AppVersionBuild });

			ViewModel.DebugInfoItemsViewModel = items;
		}

		/// <summary>
		/// Returns the path of the written file, not the JSON text. Each call rebuilds BindingModel
		/// from the current values.
		/// </summary>
		public string GetEmailContent()
		{
			UserInfos userInfos = UserInfosSettings.CachedUserInfos;

			BindingModel = new DebugInfoBindingModel
			{
				Device = DeviceInfoProvider.Device,
				Email = userInfos == null ? "" : userInfos.Email,
				OS = DeviceInfoProvider.OSVersion,
				PhoneId = DeviceInfoProvider.PhoneId,
				VersionNumber = DeviceInfoProvider.AppVersionBuild
			};

			string json = BindingModel.ToJson();

			// The fixed file name in the MyDocuments folder means each call overwrites the
			// previous file.
			string downloadPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "debugInfo.json");
			File.WriteAllText(downloadPath, json);

			return downloadPath;
		}
	}
}
