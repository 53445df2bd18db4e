/*
 * An options-screen button that raises or lowers Config's volume on click. It lowers the volume
 * unless SetVolumeUp(true) was called.
 */
using UnityEngine;

public class VolumeButton : Button
{
    private bool _increaseVolume;

    public VolumeButton()
    { }

    protected override bool CheckArea()
    {
        return Util.GetCurrentRoom() == "OptionScreen";
    }

    public void SetVolumeUp(bool volumeUp)
    {
        _increaseVolume = volumeUp;
    }

    protected override void ActionWhenClicked()
    {
        if (_increaseVolume)
        {
            Config.IncreaseVolume();
        }
        else
        {
            Config.DecreaseVolume();
        }
    }
}
