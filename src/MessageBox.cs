/*
 * Static shortcuts that open the message box or tips panel through UIManager, which closes one
 * that is already open instead.
 */
using GARMERO.UI;

public class MessageBox
{
    public static void ShowMessageBox(UIActiveData uiActiveData)
    {
        UIManager.Instance.OpenUI(UIType.MessageBox, uiActiveData);
    }
    
    public static void ShowTips(UIActiveData uiActiveData)
    {
        UIManager.Instance.OpenUI(UIType.Tips, uiActiveData);
    }
}
