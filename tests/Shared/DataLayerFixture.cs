using System;
using System.IO;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon.Helper;
using VRFDataBase;
using Xunit;

namespace VRFDataBase.Tests
{
    /// <summary>
    /// Starts the data layer as App.OnStartup does: seeds the user data folder from the output
    /// folder (db5.sqlite) and wires the helpers over SQLite. The user data folder goes to a fresh
    /// temporary folder (Mono takes LocalApplicationData from XDG_DATA_HOME). Linked into each
    /// test project that reaches the data layer.
    /// </summary>
    public class DataLayerFixture
    {
        public DataLayerFixture()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "VRF.Tests", Guid.NewGuid().ToString("N")));
            AppDataPathHelper.Initialize();
            AppServices.Provider = new ServiceCollection()
                .AddVrfInfrastructure("SQLite")
                .AddVrfHelpers()
                .BuildServiceProvider()
                .WarmUpVrfHelpers();
        }
    }

    [CollectionDefinition("DataLayer")]
    public class DataLayerCollection : ICollectionFixture<DataLayerFixture>
    {
    }
}
