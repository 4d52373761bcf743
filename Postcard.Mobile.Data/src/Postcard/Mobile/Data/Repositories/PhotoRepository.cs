/*
 * Binds Photo entities keyed by int to the generic Repository base, adding no queries or
 * overrides, so all behaviour comes from the base.
 */
using AutoMapper;
using Quaritro.Persistence.Repositories;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data.Repositories {
    public class PhotoRepository : Repository<int, Photo>, IPhotoRepository {
        public PhotoRepository(DbContext context, IConfigurationProvider mappingConfigurationProvider) : base(context, mappingConfigurationProvider) {
        }
    }
}
