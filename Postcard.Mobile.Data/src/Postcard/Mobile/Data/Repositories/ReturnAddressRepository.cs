/*
 * Binds ReturnAddress entities keyed by int to the generic Repository base; it adds no queries or
 * overrides of its own.
 */
using AutoMapper;
using Quaritro.Persistence.Repositories;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data.Repositories {
    public class ReturnAddressRepository : Repository<int, ReturnAddress>, IReturnAddressRepository {
        public ReturnAddressRepository(DbContext context, IConfigurationProvider mappingConfigurationProvider) : base(context, mappingConfigurationProvider) { }
    }
}
