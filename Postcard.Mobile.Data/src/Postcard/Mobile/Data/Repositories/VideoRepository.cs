/*
 * Binds Video entities keyed by int to the generic Repository base, with no queries or overrides
 * of its own.
 */
using AutoMapper;
using Quaritro.Persistence.Repositories;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data.Repositories {
    public class VideoRepository : Repository<int, Video>, IVideoRepository {
        public VideoRepository(DbContext context, IConfigurationProvider mappingConfigurationProvider) : base(context, mappingConfigurationProvider) {
        }
    }
}
