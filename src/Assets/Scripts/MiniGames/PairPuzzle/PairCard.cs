/*
 * A memory card button: Activate shows the back, a click flips it face-up and reports it to the
 * room, and the room later calls Success or Fail on it.
 */
using UnityEngine;

public class PairCard : Button {
	private Texture _front;
	private Texture _back;
	private PairPuzzleRoom _pairRoom;
	private int CardValue;
	private bool _isReturned = false;

	public PairCard ()
    {
	}

    public void SetPairRoom(PairPuzzleRoom pr)
    {
        _pairRoom = pr;
    }

	public void Activate () {
		_texture = _back;
	}

    public void SetBackTexture(string path)
    {
		_back = Resources.Load(path) as Texture;
    }

	public void SetFrontTexture(string path)
    {
		_front = Resources.Load(path) as Texture;
    }

	public void SetValue(int v)
    {
		CardValue = v;
	}
	
	public int GetValue()
    {
		return CardValue;
	}

	public void Success()
    {
		Settings (0,0,0,0);
	}

	public void Fail()
    {
		_texture = _back;
		_isReturned = false;
	}
	
	protected override void ActionWhenClicked()
    {
		// The face-up flag stops one card from being picked twice as its own pair, and IsInAction
		// blocks clicks while a pair waits to be resolved.
		if (!_pairRoom.IsInAction() && !_isReturned) {
			_isReturned = true;
			_texture = _front;
			_pairRoom.CardClicked(this);
		}
	}
}
