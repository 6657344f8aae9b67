/*
 * Enumerations for link style, menu section, message box buttons, person role and popup window
 * mode; several pin explicit numeric values starting at zero.
 */
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager.UI.Classes
{
    public enum LinkType
    {
        Text=0, Image=1
    }

    public enum MenuType
    {
        NA,Admin,Course,Personal
    }

    public enum MessageBoxType
    {
        YesNo=0, Information=1
    }

    public enum PersonRole
    {
        Student=0, Instructor=1, Director=2
    }

    public enum PopupWindowMode
    {
        Modal, NewWindow
    }
}
