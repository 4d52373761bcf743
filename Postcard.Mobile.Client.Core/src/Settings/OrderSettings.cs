/*
 * Keeps a single Order across app runs by saving it as a JSON string under one Preferences key.
 * Reading returns null when nothing is saved, and otherwise deserializes a new Order object on
 * each access.
 */
using AutoMapper.Configuration;
using Postcard.Mobile.Api.Enums;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Models.Resources;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Tools.Extensions;
using Microsoft.Maui.Storage;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace Postcard.Mobile.Client.Core.Settings
{
    public class OrderSettings : IOrderSettings
    {
        private const string CachedOrderKey = "cached_order_key";

        /// <summary>
        /// Each get deserializes again, so changes made to a returned Order are only persisted when
        /// it is assigned back.
        /// </summary>
        public Order CachedOrder
        {
            get
            {
                var jsonResult = Preferences.Get(CachedOrderKey, null);

                return jsonResult is null ? null : jsonResult.ToObject<Order>();
            }
            set => Preferences.Set(CachedOrderKey, value.ToJson());
        }
    }
}
