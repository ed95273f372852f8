using Common.Infrastructure.Enums;

namespace Common.Plugin.Helpers
{
    public class ApplicationState
    {
        public static ApplicationState Instance { get; } = new ApplicationState();

        /// <summary>The edition that the host runs as; the host sets it.</summary>
        public ApplicationVersion CurrentVersion { get; set; }
    }
}
