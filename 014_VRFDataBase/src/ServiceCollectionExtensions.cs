/*
 * Registers the VRF data layer with Microsoft.Extensions.DependencyInjection. AddVrfInfrastructure
 * picks one connection factory and executor pair, and AddVrfHelpers registers each helper as a
 * singleton reachable both through its interface and through its concrete type, with both
 * resolving to the same object. Helpers whose constructors take IDbExecutor, as
 * DBODUSpecificationMetricHelper and DBPipingDiameterHelper do, therefore need
 * AddVrfInfrastructure registered as well. WarmUpVrfHelpers runs after the provider is built and
 * resolves a set of helpers so that their constructors, which query the database, run at startup
 * instead of on first use.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using VRFDataBase.Interface;

namespace VRFDataBase
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddVrfInfrastructure(this IServiceCollection services, string dbProvider = null)
        {
            // The comparison is exact and case-sensitive: "sqlite", null or any other string falls
            // through to the Access pair.
            if (dbProvider == "SQLite")
            {
                services.AddSingleton<IDbConnectionFactory, SQLiteConnectionFactory>();
                services.AddSingleton<IDbExecutor, SQLiteDbExecutor>();
            }
            else
            {
                services.AddSingleton<IDbConnectionFactory, AccessConnectionFactory>();
                services.AddSingleton<IDbExecutor, AccessDbExecutor>();
            }
            return services;
        }

        /// <summary>
        /// Calling this twice adds duplicate registrations; GetRequiredService then returns the
        /// last registration for each type.
        /// </summary>
        public static IServiceCollection AddVrfHelpers(this IServiceCollection services)
        {
            RegisterPair<IDBConnectionHelper, DBConnectionHelper>(services);
            RegisterPair<IDBCoefficientHelper, DBCofficientHelper>(services);
            RegisterPair<IDBIDUSeriesHelper, DBIDUSeriesHelper>(services);
            RegisterPair<IDBODUSeriesHelper, DBODUSeriesHelper>(services);
            RegisterPair<IDBHotWaterHelper, DBHotWaterHelper>(services);
            RegisterPair<IDBIDUSpecificationMetricHelper, DBIDUSpecificationMetricHelper>(services);
            RegisterPair<IDBODUSpecificationMetricHelper, DBODUSpecificationMetricHelper>(services);
            RegisterPair<IDBSeriersHelper, DBSeriersHelper>(services);
            RegisterPair<IDBPipingDiameterHelper, DBPipingDiameterHelper>(services);
            RegisterPair<IDBPipingBranchHelper, DBPipingBranchHelper>(services);
            RegisterPair<IDBPipingCheckHelper, DBPipingCheckHelper>(services);
            RegisterPair<IDBPipingRefrigerantHelper, DBPipingRefrigerantHelper>(services);
            RegisterPair<IDBPipingThicknessHelper, DBPipingThicknessHelper>(services);
            RegisterPair<IDBPipingModeConverterHelper, DBPipingModeConverterHelper>(services);
            RegisterPair<IDBDevicePriceHelper, DBDevicePriceHelper>(services);
            RegisterPair<IDBControllerHelper, DBControllerHelper>(services);
            RegisterPair<IDBAttributeSettingHelper, DBAttibuteSetingHelper>(services);
            RegisterPair<IDBCentralControHelper, DBCentralControlHelper>(services);
            RegisterPair<IDBSafetyAlarmsHelper, DBSafetyAlarmsHelper>(services);
            RegisterPair<IDBBlockValvePlanHelper, DBBlockValvePlanHelper>(services);
            RegisterPair<IDBIDUSpecificationImperialHelper, DBIDUSpecificationImperialHelper>(services);
            RegisterPair<IDBODUSpecificationImperialHelper, DBODUSpecificationImperialHelper>(services);
            RegisterPair<IDBAreaHelper, DBAreaHelper>(services);
            RegisterPair<IDBFreshAirUnitHelper, DBFreshAirUnitOneByOneHelper>(services);

            return services;
        }

        /// <summary>
        /// Resolves 13 services and returns the provider so it can be chained. Resolving the
        /// interface creates the singleton that a later resolution of the concrete type, as done in
        /// GetInstance, returns.
        /// </summary>
        public static IServiceProvider WarmUpVrfHelpers(this IServiceProvider provider)
        {
            // Eagerly instantiate singletons that have heavy constructors.
            provider.GetRequiredService<IDBIDUSpecificationMetricHelper>();
            provider.GetRequiredService<IDBODUSpecificationMetricHelper>();
            provider.GetRequiredService<IDBPipingDiameterHelper>();
            provider.GetRequiredService<IDBPipingBranchHelper>();
            provider.GetRequiredService<IDBPipingCheckHelper>();
            provider.GetRequiredService<IDBPipingThicknessHelper>();
            provider.GetRequiredService<IDBPipingModeConverterHelper>();
            provider.GetRequiredService<IDBAttributeSettingHelper>();
            provider.GetRequiredService<IDBIDUSpecificationImperialHelper>();
            provider.GetRequiredService<IDBODUSpecificationImperialHelper>();
            provider.GetRequiredService<IDBCentralControHelper>();
            provider.GetRequiredService<IDBSafetyAlarmsHelper>();
            provider.GetRequiredService<IDBBlockValvePlanHelper>();

            return provider;
        }

        private static void RegisterPair<TInterface, TImpl>(IServiceCollection services)
            where TInterface : class
            where TImpl : class, TInterface
        {
            services.AddSingleton<TInterface, TImpl>();
            // The concrete-type registration is a factory that resolves the interface and casts
            // the result, so both lookups return one instance. Registering TImpl directly would
            // build a second object and run its constructor queries again. The cast cannot fail,
            // because the interface registration itself creates a TImpl.
            services.AddSingleton<TImpl>(sp => (TImpl)sp.GetRequiredService<TInterface>());
        }
    }
}
