/*
 * Validates an upsert request before it is mapped and sent, covering identity, enum values,
 * birthday, email format and each global consent.
 */
using System;
using Quaritro.Ping.SydaTia.Resources.Users.ApiModels;
using FluentValidation;

namespace Quaritro.Ping.SydaTia.Resources.Users.Validator;

/// <summary>
/// Validator for the <see cref="UpsertUserRequest"/> model.
/// </summary>
public class UpsertUserValidator : AbstractValidator<UpsertUserRequest>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UpsertUserValidator"/> class.
    /// </summary>
    public UpsertUserValidator()
    {
        // At least one of contact id, Ping id or email must be non-null. When all three are null,
        // each NotEmpty rule fails, giving three errors.
        When(cur => cur.ContactId == null && cur.PingId == null && cur.Email == null, () =>
        {
            RuleFor(cur => cur.ContactId).NotEmpty();
            RuleFor(cur => cur.PingId).NotEmpty();
            RuleFor(cur => cur.Email).NotEmpty();
        });

        RuleFor(cur => cur.Gender).IsInEnum();
        RuleFor(cur => cur.PreferredLanguage).IsInEnum();

        // The birthday is compared with the local clock at validation time, and a missing birthday
        // is skipped.
        RuleFor(cur => cur.BirthdayDate)
            .LessThanOrEqualTo(DateTime.Now)
            .When(cur => cur.BirthdayDate.HasValue);

        // A null email passes this check, because FluentValidation's email validator ignores null;
        // only a value that is present must look like an address.
        RuleFor(cur => cur.Email)
            .EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible);

        RuleForEach(cur => cur.GlobalConsents).SetValidator(new UpsertUserGlobalConsentValidator());
    }
}
