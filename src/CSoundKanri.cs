/*
 * Loads the music and sound-effect clips, owns the two persistent audio objects that play them,
 * and runs the volume settings screen. Load_SoundData has to run before any other method, since it
 * creates both objects and fills the clip tables. Volume editing works on the working values
 * updVol_BGM and updVol_SE. The VolumeUpd methods change these values and apply them to the live
 * AudioSource at once. VolumeUpd_Enter copies a value into CDataBase.ConfigDB and saves it,
 * VolumeUpd_Cancel restores the stored value, and Get_SoundVolume builds the screen text from the
 * working value and the saved flag.
 */
using UnityEngine;

public class CSoundKanri : MonoBehaviour
{
	/// <summary>
	/// Indexed by track number. Slots 0, 7 and 9 are never loaded.
	/// </summary>
	private AudioClip[] BGMClip = new AudioClip[10];

	/// <summary>
	/// Indexed by effect number 1 to 14. Slot 0 is never loaded.
	/// </summary>
	private AudioClip[] SEClip = new AudioClip[15];

	private GameObject BGMKanri;

	private GameObject SEKanri;

	/// <summary>
	/// Working volumes in the range 0 to 100, previewed and shown before they are committed to
	/// ConfigDB.
	/// </summary>
	private int updVol_BGM;

	private int updVol_SE;

	/// <summary>
	/// Set to 1 by VolumeUpd_Enter so that Get_SoundVolume adds the "saved" notice. Any later
	/// change or cancel clears it.
	/// </summary>
	private int svVol_BGM;

	private int svVol_SE;

	public void Load_SoundData()
	{
		BGMKanri = Instantiate(Resources.Load("Prefab/BGMKanri", typeof(GameObject))) as GameObject;
		SEKanri = Instantiate(Resources.Load("Prefab/SEKanri", typeof(GameObject))) as GameObject;
		BGMKanri.name = "BGMKanri";
		SEKanri.name = "SEKanri";
		updVol_BGM = CDataBase.ConfigDB.BGM_Vol;
		updVol_SE = CDataBase.ConfigDB.SE_Vol;
		// DontDestroyOnLoad keeps both audio objects, and any music they are playing, alive across
		// scene loads.
		DontDestroyOnLoad(BGMKanri);
		DontDestroyOnLoad(SEKanri);
		BGMClip[1] = Resources.Load("Sound/BGM01", typeof(AudioClip)) as AudioClip;
		BGMClip[2] = Resources.Load("Sound/BGM02", typeof(AudioClip)) as AudioClip;
		BGMClip[3] = Resources.Load("Sound/BGM03", typeof(AudioClip)) as AudioClip;
		BGMClip[4] = Resources.Load("Sound/BGM04", typeof(AudioClip)) as AudioClip;
		BGMClip[5] = Resources.Load("Sound/BGM05", typeof(AudioClip)) as AudioClip;
		BGMClip[6] = Resources.Load("Sound/BGM06", typeof(AudioClip)) as AudioClip;
		BGMClip[8] = Resources.Load("Sound/BGM08", typeof(AudioClip)) as AudioClip;
		SEClip[1] = Resources.Load("Sound/SE01", typeof(AudioClip)) as AudioClip;
		SEClip[2] = Resources.Load("Sound/SE02", typeof(AudioClip)) as AudioClip;
		SEClip[3] = Resources.Load("Sound/SE03", typeof(AudioClip)) as AudioClip;
		SEClip[4] = Resources.Load("Sound/SE04", typeof(AudioClip)) as AudioClip;
		SEClip[5] = Resources.Load("Sound/SE05", typeof(AudioClip)) as AudioClip;
		SEClip[6] = Resources.Load("Sound/SE06", typeof(AudioClip)) as AudioClip;
		SEClip[7] = Resources.Load("Sound/SE07", typeof(AudioClip)) as AudioClip;
		SEClip[8] = Resources.Load("Sound/SE08", typeof(AudioClip)) as AudioClip;
		SEClip[9] = Resources.Load("Sound/SE09", typeof(AudioClip)) as AudioClip;
		SEClip[10] = Resources.Load("Sound/SE10", typeof(AudioClip)) as AudioClip;
		SEClip[11] = Resources.Load("Sound/SE11", typeof(AudioClip)) as AudioClip;
		SEClip[12] = Resources.Load("Sound/SE12", typeof(AudioClip)) as AudioClip;
		SEClip[13] = Resources.Load("Sound/SE13", typeof(AudioClip)) as AudioClip;
		SEClip[14] = Resources.Load("Sound/SE14", typeof(AudioClip)) as AudioClip;
		if (CDataBase.DebugSW)
		{
			print("- Debug Msg --- BGM & SE Kanri Object Created / AudioClip Loaded");
		}
	}

	/// <summary>
	/// A null target falls back to the shared BGM object. Zero or a negative number stops the
	/// music.
	/// </summary>
	public void BGMPlay(GameObject wOBJ, int wBGMNo)
	{
		if (wOBJ == null)
		{
			wOBJ = BGMKanri;
		}
		if (wBGMNo <= 0)
		{
			wOBJ.GetComponent<AudioSource>().Stop();
		}
		else if (!wOBJ.GetComponent<AudioSource>().isPlaying || !(wOBJ.GetComponent<AudioSource>().clip == BGMClip[wBGMNo]))
		{
			wOBJ.GetComponent<AudioSource>().clip = BGMClip[wBGMNo];
			// Uses the committed ConfigDB volume, not updVol_BGM, so a track started during
			// editing plays at the saved level.
			wOBJ.GetComponent<AudioSource>().volume = CDataBase.ConfigDB.BGM_Vol / 100f;
			wOBJ.GetComponent<AudioSource>().loop = true;
			wOBJ.GetComponent<AudioSource>().time = 0f;
			wOBJ.GetComponent<AudioSource>().Play();
		}
	}

	public void SEPlay(GameObject wOBJ, int wSENo)
	{
		if (wOBJ == null)
		{
			wOBJ = SEKanri;
		}
		wOBJ.GetComponent<AudioSource>().volume = CDataBase.ConfigDB.SE_Vol / 100f;
		// PlayOneShot lets several effects overlap on one source.
		wOBJ.GetComponent<AudioSource>().PlayOneShot(SEClip[wSENo]);
	}

	public void VolumeUpd_BGM(int optSW)
	{
		// optSW 0 skips both branches and only reapplies the working volume; VolumeUpd_Enter and
		// VolumeUpd_Cancel call it this way.
		if (optSW <= -1)
		{
			if (optSW == -1)
			{
				updVol_BGM--;
			}
			if (optSW == -2)
			{
				// Drops to the next lower multiple of 10: 37 gives 20 and 40 gives 30. Values
				// below 10 give 0, because C# integer division truncates toward zero.
				updVol_BGM = (updVol_BGM - 10) / 10 * 10;
			}
			if (updVol_BGM <= 0)
			{
				updVol_BGM = 0;
			}
			svVol_BGM = 0;
		}
		if (optSW >= 1)
		{
			if (optSW == 1)
			{
				updVol_BGM++;
			}
			if (optSW == 2)
			{
				// Rises to the next higher multiple of 10: 37 gives 40 and 40 gives 50, capped at
				// 100.
				updVol_BGM = (updVol_BGM + 10) / 10 * 10;
			}
			if (updVol_BGM >= 100)
			{
				updVol_BGM = 100;
			}
			svVol_BGM = 0;
		}
		float wVol = updVol_BGM * 0.01f;
		if (wVol > 0.99f)
		{
			wVol = 1f;
		}
		if (wVol < 0.01f)
		{
			wVol = 0f;
		}
		BGMKanri.GetComponent<AudioSource>().volume = wVol;
	}

	public void VolumeUpd_SE(int optSW)
	{
		if (optSW <= -1)
		{
			if (optSW == -1)
			{
				updVol_SE--;
			}
			if (optSW == -2)
			{
				updVol_SE = (updVol_SE - 10) / 10 * 10;
			}
			if (updVol_SE <= 0)
			{
				updVol_SE = 0;
			}
			svVol_SE = 0;
		}
		if (optSW >= 1)
		{
			if (optSW == 1)
			{
				updVol_SE++;
			}
			if (optSW == 2)
			{
				updVol_SE = (updVol_SE + 10) / 10 * 10;
			}
			if (updVol_SE >= 100)
			{
				updVol_SE = 100;
			}
			svVol_SE = 0;
		}
		float wVol = updVol_SE * 0.01f;
		if (wVol > 0.99f)
		{
			wVol = 1f;
		}
		if (wVol < 0.01f)
		{
			wVol = 0f;
		}
		// Plays SE 1 as a sample at the new level. Play restarts the clip, so quick presses do not
		// stack up.
		SEKanri.GetComponent<AudioSource>().clip = SEClip[1];
		SEKanri.GetComponent<AudioSource>().volume = wVol;
		SEKanri.GetComponent<AudioSource>().Play();
	}

	public void VolumeUpd_Enter(int optSW)
	{
		if (optSW == 0)
		{
			CDataBase.ConfigDB.BGM_Vol = updVol_BGM;
			VolumeUpd_BGM(0);
			svVol_BGM = 1;
		}
		if (optSW == 1)
		{
			CDataBase.ConfigDB.SE_Vol = updVol_SE;
			VolumeUpd_SE(0);
			svVol_SE = 1;
		}
		// Saves whatever optSW is, even when neither branch above changed anything.
		CDataKanri.DataFileSave(1);
	}

	/// <summary>
	/// optSW 0 is the BGM and any other value is the SE, whereas VolumeUpd_Enter acts only on 0 and
	/// 1.
	/// </summary>
	public void VolumeUpd_Cancel(int optSW)
	{
		if (optSW == 0)
		{
			svVol_BGM = 0;
			if (updVol_BGM != CDataBase.ConfigDB.BGM_Vol)
			{
				updVol_BGM = CDataBase.ConfigDB.BGM_Vol;
				VolumeUpd_BGM(0);
			}
		}
		else
		{
			svVol_SE = 0;
			if (updVol_SE != CDataBase.ConfigDB.SE_Vol)
			{
				updVol_SE = CDataBase.ConfigDB.SE_Vol;
				VolumeUpd_SE(0);
			}
		}
	}

	public string Get_SoundVolume(int optSW)
	{
		string wTx = "";
		string wPad = "";
		if (optSW == 0)
		{
			// Pads the value to three characters so that 5, 50 and 100 line up: two spaces below
			// 10 and one space below 100.
			if (updVol_BGM <= 99)
			{
				wPad = " ";
			}
			if (updVol_BGM <= 9)
			{
				wPad = "  ";
			}
			wTx += "＊ ＢＧＭ音量を変更します。\n\n";
			wTx = wTx + "　 現在のＢＧＭ音量：" + wPad + updVol_BGM + "\n";
			wTx += "　 （初期値　　　　： 10）";
			if (svVol_BGM >= 1)
			{
				wTx += "\n\n【設定保存】ＢＧＭ音量を変更しました。";
			}
		}
		else
		{
			if (updVol_SE <= 99)
			{
				wPad = " ";
			}
			if (updVol_SE <= 9)
			{
				wPad = "  ";
			}
			wTx += "＊ ＳＥ音量を変更します。\n\n";
			wTx = wTx + "　 現在のＳＥ音量：" + wPad + updVol_SE + "\n";
			wTx += "　 （初期値　　　： 30）";
			if (svVol_SE >= 1)
			{
				wTx += "\n\n【設定保存】ＳＥ音量を変更しました。";
			}
		}
		return wTx;
	}
}
