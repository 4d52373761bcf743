/*
 * Checks each global consent of an upsert request. The application name must be null unless the
 * consent level is Level1; at Level1 any name, including none, is accepted.
 */
using Quaritro.Ping.SydaTia.Resources.Users.ApiModels;
using Quaritro.Ping.SydaTia.Resources.Users.Enum;
using FluentValidation;

namespace Quaritro.Ping.SydaTia.Resources.Users.Validator;

/// <summary>
/// Validator for the <see cref="UpsertUserGlobalConsent"/> model.
/// </summary>
public class UpsertUserGlobalConsentValidator : AbstractValidator<UpsertUserGlobalConsent>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UpsertUserGlobalConsentValidator"/> class.
    /// </summary>
    public UpsertUserGlobalConsentValidator()
    {
        RuleFor(ugc => ugc.ApplicationName)
            .Null()
            .When(ugc => ugc.ConsentLevel != ConsentLevel.Level1);
    }
}
