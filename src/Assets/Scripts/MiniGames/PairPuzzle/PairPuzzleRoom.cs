using UnityEngine;

public class PairPuzzleRoom : MiniGame {
	
	protected int _numberOfPairs = 2;
	private int _numberOfPairsStillInGame;
	private int _cardHeight = 66;
	private int _cardWidth = 48;
	private int _deltaWidth = 10;
	private int _deltaHeight = 10;
	private int _thresholdWidth;
	private int _initialPosX;
	private int _posCardX;
	private int _posCardY;
	private PairCard tmpCard;
	private PairCard tmpCard2;
	private int _currentPathIndex = 1;
	private Rect _gameArea;
	private string[] pathToImages;
	
	private float _CurrentTimer;
	private float _timeBeforeTurnBack = .5f;
	private bool _successCard;
	private bool _action;

    private PairCard[] cards;
	
	// Varaiables to Layout Cards
	private int nbreLine;
	private int _numberOfCardsRemaining;
	AudioSource audio;

    public PairPuzzleRoom() {
    }

    /// <summary>
    /// Must run before SetBackPath, SetPath, SetAllPotentialCardPath, SetGameArea and Activate,
    /// since it sizes the arrays they fill and read.
    /// </summary>
    public void SetNumberOfPairs(int nmb)
    {
        _numberOfPairs = nmb;
        IncreaseDifficultyWithStarScore();
        // Slot 0 holds the back image and slots 1..n hold one front image per pair.
        pathToImages = new string[_numberOfPairs + 1];
        cards = new PairCard[_numberOfPairs * 2];
        int size = Mathf.FloorToInt(Mathf.Sqrt(_numberOfPairs * 2));
        _initialPosX = Screen.height + (size * (_cardHeight + _deltaHeight)) / 2;
        _numberOfPairsStillInGame = _numberOfPairs;
        _numberOfCardsRemaining = _numberOfPairs * 2;
    }

    protected override void ActionWhenVictory()
    {
        base.ActionWhenVictory();
		
    }

    protected override void IncreaseDifficultyWithStarScore ()
	{
	}

    protected override void OtherUpdateActions()
    {
        base.OtherUpdateActions();
        if (_action)
        {
            if (_CurrentTimer > 0)
                _CurrentTimer -= Time.deltaTime;
            else
            {
                // Vérification de la bonne ou la mauvaise paire
                if (_successCard)
                {
                    tmpCard2.Success();
                    tmpCard.Success();
                    _numberOfPairsStillInGame--;
                    if (_numberOfPairsStillInGame == 0)
                        _victory = true;
                }
                else
                {
                    tmpCard2.Fail();
                    tmpCard.Fail();
                }
                // Clearing both picks makes the next click start a new pair.
                tmpCard = null;
                tmpCard2 = null;
                _CurrentTimer = 0;
                _action = false;
            }
        }
    }

	public void SetBackPath(string path)
    {
		pathToImages [0] = "Minigames/" + path;
    }

	public void SetAllPotentialCardPath(string[] path)
    {
		// Number of front images already set through SetPath; only the remaining slots are drawn
		// at random.
		int start = _currentPathIndex -1;
		int index = 0;

		//shuffle the array of path and choose the n first. n = nbr of pair
		int currentIndex = path.Length - 1;
		string[] _tmpPath = new string[_numberOfPairs - start];
		for (int i = start; i < _numberOfPairs; ++i)
        {
			// The chosen path is swapped to the tail and the range shrinks. This reorders the
			// caller's array in place, and it needs at least as many paths as slots left.
			int index1 = Random.Range(0, currentIndex);
			_tmpPath [index] = path [index1];
            index++;
			string temp = path[currentIndex];
			path[currentIndex] = path[index1];
			path[index1] = temp;
			currentIndex--;
		}

		for (int i = 0; i < _tmpPath.Length; i++) {
			SetPath(_tmpPath[i]);
		}
	}

	public void SetPath(string path)
    {
		pathToImages [_currentPathIndex] = "Minigames/" + path;
		_currentPathIndex++;
	}
	
	private PairCard AddCard(string image, int val)
    {
		PairCard tmp = Util.AddPairCard(roomName, _posCardX, _posCardY, _cardWidth, _cardHeight, val, pathToImages[0], image);
		SetPositionValues ();
		return tmp;
	}

	public void SetGameArea(int x, int y, int width, int height)
    {
		_gameArea = new Rect(x, y, width, height);
		_thresholdWidth = x + width;

		// Compte le nombre de ligne (+1 pour les arrondis)
		nbreLine = 1 + Mathf.FloorToInt(2 * (_numberOfPairs * _cardWidth + _deltaWidth) / width);
		// Compte le nombre de cartes par lignes
		int cardPerLine = Mathf.FloorToInt(width / (_cardWidth + _deltaWidth));

		// Si il y a au moins 2 lignes ou plus
		if (nbreLine > 1) {
			// Calcul la position initiale en X
			_initialPosX = Mathf.FloorToInt(x + (width - cardPerLine * (_cardWidth + _deltaWidth)) / 2);
		} else {
			// Sinon le calcul se fait sans prendre en compte les lignes
			_initialPosX = Mathf.FloorToInt(x + (width - (_numberOfPairs * 2 * _cardWidth + _deltaWidth)) / 2);
		}

		// Calcul la position en Y
		_posCardY = Mathf.FloorToInt(y + (height / 2) - nbreLine * (_cardHeight + _deltaHeight)/2);
	}

	private void SetPositionValues(){
		// Un carte dispoarait (changement occasionnel de position)
		_numberOfCardsRemaining --;

		// On passe a la carte suivante
		_posCardX += _cardWidth + _deltaWidth;

		// Si on depasse la zone de jeu en X (soit on reviens a la ligne suivante soit on centre l'ensemble)
		if (_posCardX >= _thresholdWidth) {
			// On passe a la ligne suivante
			nbreLine--;
			_posCardY+= _cardHeight + _deltaHeight;
			// Remise a zero de la position en X (si il y a encore au moins 1 ligne)
			if (nbreLine >= 2) {
				_posCardX = _initialPosX;
			} else {
				// Sinon on calcul la position en X en fonction du nombre de carte remaining 
				_posCardX = Mathf.FloorToInt(((_gameArea.width - _numberOfCardsRemaining *(_cardWidth + _deltaWidth))/ 2) + _gameArea.x);
			}
		}
	}
	
	protected override void Activate()
    {
    	audio = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
    	audio.clip = Resources.Load("Sounds/flipPair") as AudioClip;
		_posCardX = _initialPosX;
        PairCard tmp;
        PairCard tmp2;

        for (int i = 0; i < _numberOfPairs; ++i)
        {
            // Both cards of a pair share value i and image i+1. They are laid out in order first.
            tmp = AddCard(pathToImages[i + 1], i);
            tmp2 = AddCard(pathToImages[i + 1], i);
            tmp.SetPairRoom(this);
            tmp2.SetPairRoom(this);
            tmp.Activate();
            tmp2.Activate();
            cards[i * 2] = tmp;
            cards[i * 2 + 1] = tmp2;
        }
		Shuffle ();
        base.Activate();
    }

	/// <summary>
	/// Swaps screen positions, not array entries, so cards[2i] and cards[2i+1] still form pair i.
	/// </summary>
	private void Shuffle()
    {
        int rand;
        for (int i = 0; i < _numberOfPairs * 2; ++i)
        {
            rand = Random.Range(0, _numberOfPairs * 2);
            int tmpX = cards[i].getX();
            int tmpY = cards[i].getY();
            cards[i].SetX(cards[rand].getX());
            cards[i].SetY(cards[rand].getY());
            cards[rand].SetX(tmpX);
            cards[rand].SetY(tmpY);
        }
    }

	public bool IsInAction()
    {
		return _action;
	}

	public void CardClicked(PairCard card)
    {
		audio.volume = Config.GetVolume();
		audio.PlayOneShot(audio.clip);
		if (tmpCard == null)
        {
			tmpCard = card;
        }
		else
        {
			tmpCard2 = card;
			// The second pick starts the 0.5 s reveal. Setting _action blocks further clicks until
			// OtherUpdateActions resolves the pair.
			_CurrentTimer = _timeBeforeTurnBack;
			
			if (card.GetValue() == tmpCard.GetValue())
            {
				_successCard = true;
            }
			else
            {
				_successCard = false;
			}
			_action = true;
		}
	}
}
