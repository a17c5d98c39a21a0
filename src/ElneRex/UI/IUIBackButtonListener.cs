namespace ElneRex.UI
{
    /// <summary>
    /// Offered the hardware back button by cBackButtonManager; returns true when it took the press.
    /// </summary>
    public interface IUIBackButtonListener
    {
        bool BackButtonPressed();
    }
}
