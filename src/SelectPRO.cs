/*
 * Runs a level-select carousel that shows one entry of levels at a time and wraps around at both
 * ends. It also switches between the select screen and the game container. Loading passes the
 * chosen index to GamePRO.LoadLevel, and GamePRO returns here through ShowLevelSelect.
 */
using UnityEngine;

public class SelectPRO : MonoBehaviour 
{	
	public static SelectPRO Instance;

	public GameObject mainMenuContainer;
	public GameObject levelSelectContainer;
	public GameObject gameContainer;
	public GameObject[] levels;
	public int levelIndex = 0;
	public int maxLevelIndex;
	public int prevLevelIndex;

	void Awake()
	{
		Instance = this;
		// The levels array must be non-empty; four entries give maxLevelIndex 3.
		maxLevelIndex = levels.Length - 1;
		levels[0].SetActive(true);
	}

	void Start()
	{
		ShowLevelSelect();
	}

	void Update()
	{
		
	}
	
	public void SwitchLeft()
	{
		prevLevelIndex = levelIndex;
		// Moving left from 0 wraps to maxLevelIndex. The previous entry is hidden before the new
		// one is shown, so with a single level that entry stays visible.
		if (levelIndex == 0)
		{
			levelIndex = maxLevelIndex;
		}
		else
		{
			levelIndex --;
		}

		levels[prevLevelIndex].SetActive(false);
		levels[levelIndex].SetActive(true);
	}

	public void SwitchRight()
	{
		prevLevelIndex = levelIndex;
		if (levelIndex == maxLevelIndex)
		{
			levelIndex = 0;
		}
		else
		{
			levelIndex ++;
		}

		levels[prevLevelIndex].SetActive(false);
		levels[levelIndex].SetActive(true);
	}

	public void ShowLevelSelect()
	{
		levelSelectContainer.SetActive(true);
		gameContainer.SetActive(false);
	}

	public void CloseLevelSelect()
	{
		levelSelectContainer.SetActive(false);
		gameContainer.SetActive(true);
	}

	public void LoadLevel()
	{
		CloseLevelSelect();
		GamePRO.Instance.LoadLevel(levelIndex);
	}

	/// <summary>
	/// Fixed indices 0 to 5, so GamePRO's per-level arrays need six entries for these buttons.
	/// </summary>
	public void LoadLevel1()
	{
		CloseLevelSelect();
		GamePRO.Instance.LoadLevel(0);
	}
	
	public void LoadLevel2()
	{
		CloseLevelSelect();
		GamePRO.Instance.LoadLevel(1);
	}

	public void LoadLevel3()
	{
		CloseLevelSelect();
		GamePRO.Instance.LoadLevel(2);
	}

	public void LoadLevel4()
	{
		CloseLevelSelect();
		GamePRO.Instance.LoadLevel(3);
	}

	public void LoadLevel5()
	{
		CloseLevelSelect();
		GamePRO.Instance.LoadLevel(4);
	}

	public void LoadLevel6()
	{
		CloseLevelSelect();
		GamePRO.Instance.LoadLevel(5);
	}

}//END
