/*
 * Runs a vehicle shop screen. Left and right buttons step an index through six vehicles, showing
 * one model and its price, plus a lock and unlock button when that vehicle's V1L to V6L flag is 0.
 * Update eases four stat bars toward the current vehicle's values each frame. Buying takes the
 * price from the saved coins, stores the unlock flag and asks MainUtill for the purchase sound.
 * Next saves the index as VS before switching panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicalSelection : MonoBehaviour
{

	public float[] SpeedArr;
	public float[] ACCArr;
	public float[] HandArr;
	public float[] PowerArr;

	public GameObject Current;
	public GameObject Next;
	public GameObject Back;
	public GameObject BlackScreen;

	public GameObject[] Busues;

	/// <summary>
	/// Index of the shown vehicle, 0 to 5. It indexes Busues, VehicalPrices and all four stat
	/// arrays, so each needs at least six entries.
	/// </summary>
	private int BusNumber;

	public GameObject insufficent;

	/// <summary>
	/// /////////////// billing ////////////////
	/// </summary>

	public Text userCoin;

	public Image Speed;
	public Image Acceleration;
	public Image Hand;
	public Image Power;

	public int[] VehicalPrices;

	public Text priceTxt;

	public GameObject Lock;
	public GameObject UnlockBtn;

	

	int playercoins;
	/// <summary>
	/// Written only by the navigation handlers; buying builds its own key.
	/// </summary>
	string lockKey = "";

	bool Greater = false, lesser = false, Inc = false, Dec = false;

	void OnEnable()
	{
		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0f, 0.25f);
		Invoke("DisableBlackScreen", 0.25f);
	}

	void DisableBlackScreen()
	{
		BlackScreen.SetActive(false);
	}
	void Start()
	{

		// Coins are read once here for display; OnclickBuy re-reads the saved value instead of
		// using this copy.
		playercoins = PlayerPrefs.GetInt("PlayerCoins");
		userCoin.text = playercoins.ToString();
		
	}

	// Update is called once per frame
	void Update()
	{
		// Each bar moves 0.01 per frame. It goes down only while more than 0.015 above its target
		// and up while below it. For a target of 0.5, a fill of 0.6 falls to about 0.51 and stops,
		// and 0.3 climbs to about 0.5. Speed depends on frame rate.
		if (Speed.fillAmount > SpeedArr[BusNumber] && Speed.fillAmount > SpeedArr[BusNumber] + 0.015f)
		{
			Speed.fillAmount = Speed.fillAmount - 0.01f;
		}
		else if(Speed.fillAmount < SpeedArr[BusNumber] && Speed.fillAmount < SpeedArr[BusNumber] + 0.015f)
		{
			Speed.fillAmount = Speed.fillAmount + 0.01f;
		}


		if (Acceleration.fillAmount > ACCArr[BusNumber] && Acceleration.fillAmount > ACCArr[BusNumber] + 0.015f)
		{
			Acceleration.fillAmount = Acceleration.fillAmount - 0.01f;
		}
		else if (Acceleration.fillAmount < ACCArr[BusNumber] && Acceleration.fillAmount < ACCArr[BusNumber] + 0.015f)
		{
			Acceleration.fillAmount = Acceleration.fillAmount + 0.01f;
		}

		if (Hand.fillAmount > HandArr[BusNumber] && Hand.fillAmount > HandArr[BusNumber] + 0.015f)
		{
			Hand.fillAmount = Hand.fillAmount - 0.01f;
		}
		else if (Hand.fillAmount < HandArr[BusNumber] && Hand.fillAmount < HandArr[BusNumber] + 0.015f)
		{
			Hand.fillAmount = Hand.fillAmount + 0.01f;
		}

		if (Power.fillAmount > PowerArr[BusNumber] && Power.fillAmount > PowerArr[BusNumber] + 0.015f)
		{
			Power.fillAmount = Power.fillAmount - 0.01f;
		}
		else if (Power.fillAmount < PowerArr[BusNumber] && Power.fillAmount < PowerArr[BusNumber] + 0.015f)
		{
			Power.fillAmount = Power.fillAmount + 0.01f;
		}

	}

	

	public void OnClickNext()
	{
		// MainUtill seeds VS to 0 when it is missing.
		PlayerPrefs.SetInt("VS", BusNumber);
		Current.SetActive(false);
		BlackScreen.SetActive(true);
		// The black screen fades in over 0.25 s. A panel that fades it out on enable, as
		// PanalController does, hides it again.
		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 255f, 0.25f);
		Next.SetActive(true);
	}

	public void OnClickBack()
	{
		Current.SetActive(false);
		BlackScreen.SetActive(true);
		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 255f, 0.25f);
		Back.SetActive(true);
	}

	public void OnClickLeft()
	{
		// At the first vehicle Left does not move; it only hides the lock and refreshes the price.
		if (BusNumber == 0)
		{
			Lock.SetActive(false);
			priceTxt.text = VehicalPrices[BusNumber].ToString();
		}
		else if (BusNumber == 1)
		{
			// Each branch hides the current model, steps the index, shows the new model and reads
			// its flag: 0 shows the lock and unlock button, any other value hides them.
			Busues[BusNumber].SetActive(false);
			BusNumber--;
			Busues[BusNumber].SetActive(true);
			// Lock keys are built from the index plus one, e.g. index 2 gives "V3L", matching the
			// 1-based keys set in MainUtill.
			lockKey = "V" + (BusNumber + 1) + "L";
			// Index 0 is shown as unlocked without reading V1L.
			Lock.SetActive(false);
			UnlockBtn.SetActive(false);
			priceTxt.text = VehicalPrices[BusNumber].ToString();
		}
		else if (BusNumber == 2)
		{
			Busues[BusNumber].SetActive(false);
			BusNumber--;
			Busues[BusNumber].SetActive(true);
			lockKey = "V" + (BusNumber + 1) + "L";
			if (PlayerPrefs.GetInt(lockKey) == 0)
			{
				Lock.SetActive(true);
				UnlockBtn.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				UnlockBtn.SetActive(false);
			}
			priceTxt.text = VehicalPrices[BusNumber].ToString();
		}
		else if (BusNumber == 3)
		{
			Busues[BusNumber].SetActive(false);
			BusNumber--;
			Busues[BusNumber].SetActive(true);
			lockKey = "V" + (BusNumber + 1) + "L";
			if (PlayerPrefs.GetInt(lockKey) == 0)
			{
				Lock.SetActive(true);
				UnlockBtn.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				UnlockBtn.SetActive(false);
			}
			priceTxt.text = VehicalPrices[BusNumber].ToString();
		}
		else if (BusNumber == 4)
		{
			Busues[BusNumber].SetActive(false);
			BusNumber--;
			Busues[BusNumber].SetActive(true);
			lockKey = "V" + (BusNumber + 1) + "L";
			if (PlayerPrefs.GetInt(lockKey) == 0)
			{
				Lock.SetActive(true);
				UnlockBtn.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				UnlockBtn.SetActive(false);
			}
			priceTxt.text = VehicalPrices[BusNumber].ToString();
		}
		else if (BusNumber == 5)
		{
			Busues[BusNumber].SetActive(false);
			BusNumber--;
			Busues[BusNumber].SetActive(true);

			lockKey = "V" + (BusNumber + 1) + "L";
			if (PlayerPrefs.GetInt(lockKey) == 0)
			{
				Lock.SetActive(true);
				UnlockBtn.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				UnlockBtn.SetActive(false);
			}
			priceTxt.text = VehicalPrices[BusNumber].ToString();
		}
	}

	public void OnClickRight()
	{
		// Mirrors OnClickLeft: indices 0 to 4 step up, and each branch reads the new vehicle's
		// flag.
		if (BusNumber == 0)
		{

			Busues[BusNumber].SetActive(false);
			BusNumber++;
			Busues[BusNumber].SetActive(true);
			lockKey = "V" + (BusNumber + 1) + "L";
			if (PlayerPrefs.GetInt(lockKey) == 0)
			{
				Lock.SetActive(true);
				UnlockBtn.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				UnlockBtn.SetActive(false);
			}
			priceTxt.text = VehicalPrices[BusNumber].ToString();

		}
		else if (BusNumber == 1)
		{
			Busues[BusNumber].SetActive(false);
			BusNumber++;
			Busues[BusNumber].SetActive(true);
			lockKey = "V" + (BusNumber + 1) + "L";
			if (PlayerPrefs.GetInt(lockKey) == 0)
			{
				Lock.SetActive(true);
				UnlockBtn.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				UnlockBtn.SetActive(false);
			}
			priceTxt.text = VehicalPrices[BusNumber].ToString();

			
		}
		else if (BusNumber == 2)
		{
			Busues[BusNumber].SetActive(false);
			BusNumber++;
			Busues[BusNumber].SetActive(true);
			lockKey = "V" + (BusNumber + 1) + "L";
			if (PlayerPrefs.GetInt(lockKey) == 0)
			{
				Lock.SetActive(true);
				UnlockBtn.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				UnlockBtn.SetActive(false);
			}
			priceTxt.text = VehicalPrices[BusNumber].ToString();
		}
		else if (BusNumber == 3)
		{
			Busues[BusNumber].SetActive(false);
			BusNumber++;
			Busues[BusNumber].SetActive(true);
			lockKey = "V" + (BusNumber + 1) + "L";
			if (PlayerPrefs.GetInt(lockKey) == 0)
			{
				Lock.SetActive(true);
				UnlockBtn.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				UnlockBtn.SetActive(false);
			}
			priceTxt.text = VehicalPrices[BusNumber].ToString();
		}
		else if (BusNumber == 4)
		{

			Busues[BusNumber].SetActive(false);
			BusNumber++;
			Busues[BusNumber].SetActive(true);
			lockKey = "V" + (BusNumber + 1) + "L";
			if (PlayerPrefs.GetInt(lockKey) == 0)
			{
				Lock.SetActive(true);
				UnlockBtn.SetActive(true);
			}
			else
			{
				Lock.SetActive(false);
				UnlockBtn.SetActive(false);
			}

			priceTxt.text = VehicalPrices[BusNumber].ToString();
			

		}
		else if (BusNumber == 5)
		{
			
			// At the last vehicle Right does not move and only refreshes the price.
			priceTxt.text = VehicalPrices[BusNumber].ToString();
		}

	}

	////////buy function ///////

	public void OnclickBuy()
	{
		// Example: with 500 saved coins and a price of 300, 200 is stored and the vehicle's key is
		// set to 1. With 200 coins only insufficent is activated and nothing is saved.
		playercoins = PlayerPrefs.GetInt("PlayerCoins");
		print(BusNumber);
		if (playercoins >= VehicalPrices[BusNumber])
		{
			playercoins -= VehicalPrices[BusNumber];
			PlayerPrefs.SetInt("PlayerCoins", playercoins);
			// MainUtill's Update plays the purchase sound on its next frame and clears the flag.
			MainUtill.PlayBuySound = true;
			// Uses the same index-plus-one key that navigation reads, so the lock stays hidden
			// when the player returns to this vehicle.
			string key = "V" + (BusNumber + 1) + "L";
			PlayerPrefs.SetInt(key, 1);
			userCoin.text = playercoins.ToString();

			Lock.SetActive(false);
			UnlockBtn.SetActive(false);
			
		}
		else
		{
			insufficent.SetActive(true);
		}
	}
}
