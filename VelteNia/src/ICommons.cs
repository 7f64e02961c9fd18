/*
 * Declares an event through which implementers request a status bar update.
 */
namespace VelteNia
{
    public interface ICommons
    {
        event UpdateStatusRequestEventHandler UpdateStatusBarRequest;
    }

    public delegate void UpdateStatusRequestEventHandler(object sender, UpdateStatusRequestEventArgs e);
}
