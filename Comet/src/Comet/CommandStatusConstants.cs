/*
 * Names the vsCommandStatus combinations and the name strings used for command availability. Every
 * status except unsupported includes the Supported flag. Enabled adds the Enabled flag, and
 * invisible adds the Invisible flag.
 */
namespace Comet {
    using EnvDTE;

    public class CommandStatusConstants {
        public const vsCommandStatus STATUS_INVISIBLE = vsCommandStatus.vsCommandStatusInvisible | vsCommandStatus.vsCommandStatusSupported;
        public const vsCommandStatus STATUS_UNSUPPORTED = vsCommandStatus.vsCommandStatusUnsupported;
        /// <summary>
        /// Supported without Enabled keeps the command listed but greyed out.
        /// </summary>
        public const vsCommandStatus STATUS_DISABLED = vsCommandStatus.vsCommandStatusSupported;
        public const vsCommandStatus STATUS_ENABLED = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported;
        
        public const string NAME_INVISIBLE_WHEN_NO_SOLUTION_LOADED = "InvisibleWhenNoSolutionLoaded";
        public const string NAME_DISABLED_WHEN_NO_SOLUTION_LOADED = "DisabledWhenNoSolutionLoaded";
        public const string NAME_ALWAYS_ENABLED = "AlwaysEnabled";
    }
}
