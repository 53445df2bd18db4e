/*
 * Quits the application when clicked, but only counts clicks while the current room is
 * "OptionScreen".
 */
using UnityEngine;

public class QuitButton : Button
{
    public QuitButton()
    {
    }

    protected override bool CheckArea()
    {
        return Util.GetCurrentRoom() == "OptionScreen";
    }

    protected override void ActionWhenClicked()
    {
        Application.Quit();
    }
}
