/*
 * Keeps one process-wide holder for the OCR engine and loads the engine lazily on first access to
 * Engine. Loading creates the out-of-process loader through its COM ProgID once, then initializes
 * the engine with the project id, license path and password from FreConfig. ClassificationEngine
 * is created from Engine, so reading it also triggers the load. UnloadEngine drops the engine
 * references, forces collection, and then tells the loader to unload, after which the next Engine
 * access loads everything again.
 */
using System;
using FREngine;

namespace SharedTools
{
    public class EngineHolder
    {
        // Engine loader.
        private IEngineLoader engineLoader;
        // Recognition engine.
        private IEngine engine;
        // Classification engine.
        private IClassificationEngine classificationEngine;


        /// <summary>
        /// Only stored and returned by the Model property; UnloadEngine clears it.
        /// </summary>
        private IModel model;

        private static EngineHolder instance = null; // The data structure for singleton.

        private EngineHolder()
        {
        }

        // The accessor function for singleton.
        public static EngineHolder Holder
        {
            get
            {
                // The instance is created on first access and kept for the rest of the process.
                if (instance == null)
                {
                    instance = new EngineHolder();
                }

                return EngineHolder.instance;
            }
        }


        public IEngine Engine
        {
            get
            {
                // A null engine means it was never loaded or UnloadEngine ran, so this reloads it.
                if (this.engine == null)
                {
                    loadEngine();
                    // Called after each fresh load, before the engine is handed out.
                    FloatingPointHelper.Reset();
                }

                return this.engine;
            }
        }

        // internal load engine
        private void loadEngine()
        {
            if (this.engineLoader == null)
            {
                // Resolves the ProgID through the COM registry; the loader is kept and reused when
                // the engine is reloaded.
                Type progID = Type.GetTypeFromProgID("FREngine.OutprocLoader");
                this.engineLoader = (IEngineLoader)Activator.CreateInstance(progID);
            }

            string customerProjectId = FreConfig.GetCustomerProjectId();
            string licensePath = FreConfig.GetLicensePath();
            string password = FreConfig.GetLicensePassword();
            // The two empty strings and false are passed as fixed arguments for the remaining
            // InitializeEngine parameters.
            this.engine = this.engineLoader.InitializeEngine(customerProjectId, licensePath, password, "", "", false);
        }

        public IClassificationEngine ClassificationEngine
        {
            get
            {
                if (this.classificationEngine == null)
                {
                    // Goes through the Engine property, so the engine is loaded first if needed.
                    this.classificationEngine = this.Engine.CreateClassificationEngine();
                }

                return this.classificationEngine;
            }
        }

        public IModel Model
        {
            get
            {
                return model;
            }

            set
            {
                model = value;
            }
        }

        /// <summary>
        /// References must be released and collected before ExplicitlyUnload, which is why the
        /// loader is unloaded only after the first collection.
        /// </summary>
        public void UnloadEngine()
        {
            this.engine = null;
            this.classificationEngine = null;
            this.model = null;

            // force GC & finalizer to run to ensure that they are unloaded by this point
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            if (this.engineLoader != null)
            {
                // After this the loader is dropped, so a later Engine access creates a new loader
                // through the ProgID.
                this.engineLoader.ExplicitlyUnload();
                this.engineLoader = null;
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
        }
    }
}
