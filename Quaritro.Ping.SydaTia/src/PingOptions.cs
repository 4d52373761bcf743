/*
 * Holds the settings for reaching the Ping service and completes them after configuration. Once
 * all configure actions have run, the nested post-configure step derives a base address from the
 * environment when none was given. It then validates the result and throws a FluentValidation
 * ValidationException if the private key is empty or the environment is not a defined value.
 */
using System;
using Quaritro.Ping.SydaTia.Validators;
using FluentValidation;
using Microsoft.Extensions.Options;

namespace Quaritro.Ping.SydaTia;

/// <summary>
/// Represents the configuration options for the Ping service.
/// </summary>
public class PingOptions
{
    /// <summary>
    /// Gets or sets the whitelabel name.
    /// </summary>
    /// <remarks>
    /// The default value is "SydaTia".
    /// </remarks>
    public string WhiteLabelName { get; set; } = "SydaTia";

    /// <summary>
    /// Gets or sets the Ping private key.
    /// </summary>
    /// <remarks>
    /// This property is required and cannot be empty.
    /// </remarks>
    public string? PrivateKey { get; set; }

    /// <summary>
    /// Gets or sets the environment.
    /// </summary>
    /// <remarks>
    /// The default value is <see cref="PingEnvironment.Acceptance"/>.
    /// </remarks>
    public PingEnvironment Environment { get; set; } = PingEnvironment.Acceptance;

    /// <summary>
    /// Gets or sets the base URL. If left empty, it will be automatically set based on the value of <see cref="Environment"/>.
    /// </summary>
    public string? BaseUrl { get; set; }

    /// <summary>
    /// Represents the post-configuration options for Ping.
    /// </summary>
    public class PostConfigureOptions : IPostConfigureOptions<PingOptions>
    {
        /// <inheritdoc />
        public void PostConfigure(string? name, PingOptions options)
        {
            // An explicit base address is kept as is, even if it does not match the environment;
            // only null, empty or whitespace values are replaced.
            if (string.IsNullOrWhiteSpace(options.BaseUrl))
            {
                // Any environment value outside the four named ones throws
                // ArgumentOutOfRangeException here, before validation runs, instead of producing a
                // validation error.
                options.BaseUrl = options.Environment switch
                {
                    PingEnvironment.Development => "https://api-dev.parcelhub.example",
                    PingEnvironment.Staging => "https://api-staging.parcelhub.example",
                    PingEnvironment.Acceptance => "https://api-acc.parcelhub.example",
                    PingEnvironment.Production => "https://api.parcelhub.example",
                    _ => throw new ArgumentOutOfRangeException(),
                };
            }

            // Validate the final PingOptions configuration
            new PingOptionsValidator().ValidateAndThrow(options);
        }
    }
}
