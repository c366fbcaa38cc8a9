using System;
using System.IO;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon.Helper;
using VRFDataBase;
using Xunit;

namespace VRFSelectionLogic.Tests
{
    /// <summary>
    /// Starts the data layer as the program does (user data folder seeded from the output folder,
    /// helpers over SQLite), with the user data folder in a fresh temporary folder (Mono takes
    /// LocalApplicationData from XDG_DATA_HOME).
    /// </summary>
    public class SelectionFixture
    {
        public SelectionFixture()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "VRFSelectionLogic.Tests", Guid.NewGuid().ToString("N")));
            AppDataPathHelper.Initialize();
            AppServices.Provider = new ServiceCollection()
                .AddVrfInfrastructure("SQLite")
                .AddVrfHelpers()
                .BuildServiceProvider();
        }
    }

    [CollectionDefinition("Selection")]
    public class SelectionCollection : ICollectionFixture<SelectionFixture>
    {
    }
}
