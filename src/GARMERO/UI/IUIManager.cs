namespace GARMERO.UI
{
    public interface IUIManager<T> where T : struct
    {
        void OpenUI(string panelName, T? activeData = null, bool repeat = false);
        void CloseUI(string uiPanelType);
        void CloseAll();
    }
}
