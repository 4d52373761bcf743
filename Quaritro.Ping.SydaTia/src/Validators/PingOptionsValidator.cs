/*
 * Requires a non-empty private key and a defined environment value; it runs at the end of options
 * post-configuration.
 */
using FluentValidation;

namespace Quaritro.Ping.SydaTia.Validators;

internal class PingOptionsValidator : AbstractValidator<PingOptions>
{
    public PingOptionsValidator()
    {
        RuleFor(opt => opt.PrivateKey).NotEmpty();
        RuleFor(opt => opt.Environment).IsInEnum();
    }
}
