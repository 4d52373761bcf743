using AutoMapper;
using Quaritro.Ping.SydaTia.Resources.Users.Mappers;

namespace Quaritro.Ping.SydaTia.Helpers
{
    /// <summary>
    /// Static holder for the Ping object mapper
    /// </summary>
    public class PingClientMapper
    {
        private static readonly Lazy<IMapper> _mapperLazy = new Lazy<IMapper>(() =>
            new Mapper(new MapperConfiguration(cfg =>
            {
                cfg.AddProfiles(new List<Profile>()
                {
                    new UsersAutoMapperProfile()
                });               
            }))
        );

        /// <summary>
        /// Gets the  mapper instance
        /// </summary>
        public static IMapper Instance => _mapperLazy.Value;
    }
}
