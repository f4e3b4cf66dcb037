// A stand-in for the Windows Phone platform: the application service's idle detection setting.
namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class PhoneApplicationService
    {
        public static PhoneApplicationService Current { get; } = new PhoneApplicationService();

        public IdleDetectionMode UserIdleDetectionMode { get; set; }
    }
}
