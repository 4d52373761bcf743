/*
 * View model clicks for save, cancel, return address, CGU and no internet; none of them carries
 * arguments.
 */
using System;
namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IEditAccountViewModelDelegate
    {
        void OnSaveClicked();
        void OnCancelClicked();
        void OnReturnAddressClicked();
        void OnConsultCGUClicked();
        void OnNoInternet();
    }
}
