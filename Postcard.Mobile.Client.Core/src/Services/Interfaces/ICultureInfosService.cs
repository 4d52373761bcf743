namespace Postcard.Mobile.Client.Core.Services.Interfaces;

public interface ICultureInfosService
{
    /// <summary>
    /// Return true if the culture info of the current ui thread is Right To Left.
    /// </summary>
    bool IsRTL { get; }

    /// <summary>
    /// Return true if the culture info of the current ui thread is Left To Right.
    /// </summary>
    bool IsLTR { get; }
    
    /// <summary>
    /// Return the Default culture info of the application (LanguageEnum.GetDefaultName())
    /// </summary>
    string DefaultCountryISOCode { get; }
    
    /// <summary>
    /// Return the Default culture info of the application (LanguageEnum.GetDefaultName())
    /// </summary>
    string DefaultCountryName { get;  }
}
