using System;
using FREngine;
using SharedTools;

namespace Sample
{
    /// <summary>
    /// Loads the engine through its out-of-process loader and holds it until Dispose unloads it.
    /// </summary>
    public class EngineLoader : IDisposable
    {
        private IEngineLoader loader;
        private IEngine engine;

        public EngineLoader()
        {
            Type type = null;
            try
            {
                type = Type.GetTypeFromProgID("FREngine.OutprocLoader");
            }
            catch (NotImplementedException)
            {
                // Mono has no COM registry.
            }
            // Where the engine is not installed, its stand-in of the same name (stubs/FREngine) is taken.
            if (type == null)
            {
                type = Type.GetType("FREngine.OutprocLoader", true);
            }
            loader = (IEngineLoader)Activator.CreateInstance(type);
            engine = loader.InitializeEngine(FreConfig.GetCustomerProjectId(), FreConfig.GetLicensePath(), FreConfig.GetLicensePassword(), "", "", false);
        }

        public IEngine Engine
        {
            get { return engine; }
        }

        public void Dispose()
        {
            engine = null;
            if (loader != null)
            {
                loader.ExplicitlyUnload();
                loader = null;
            }
        }
    }
}
