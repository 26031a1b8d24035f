/*
 * Fills the stats screen from Wrapper's saved totals and lays its rows out in three stacked
 * sections. Arrange runs once at Start, while SetUp reruns on each enable so the numbers are
 * current when the menu opens.
 */
using UnityEngine;

public class Stats : MenuBehaviour {

	public tk2dTextMesh centerHighScore, centerGamesPlayed, bottomHighScore, bottomGamesPlayed, totalDicipline, totalKills;
	public GameObject[] statText;
	public GameObject[] statObjectNinjas;
	public GameObject[] statObjectPowers;
	/// <summary>
	/// Loop bounds come from these arrays, so Wrapper's ninjasUsed and powersUsed need at least as
	/// many entries.
	/// </summary>
	public tk2dTextMesh[] ninjas = new tk2dTextMesh[8];
	public tk2dTextMesh[] powers = new tk2dTextMesh[3];


	//Placment Variables
	private float textSpread = 100;
	private float objectSpread = 180;
	private int sectionSpread = 150;


	void Awake () {

		menuId = 3;
	}

	// Use this for initialization
	void Start () {
		Arrange();
	}

	void OnEnable(){
		if(Wrapper.Instance != null){
			SetUp();
		}
	}
	
	public void SetUp () {
		// Index 0 feeds the center texts and index 1 the bottom texts.
		centerHighScore.text = Wrapper.Instance.highScore[0].ToString();
		centerHighScore.Commit();

		centerGamesPlayed.text = Wrapper.Instance.gamesPlayed[0] + " Times";
		centerGamesPlayed.Commit();

		bottomHighScore.text = Wrapper.Instance.highScore[1].ToString();
		bottomHighScore.Commit();

		bottomGamesPlayed.text = Wrapper.Instance.gamesPlayed[1] + " Times";
		bottomGamesPlayed.Commit();

		totalKills.text = Wrapper.Instance.totalKills.ToString();
		totalKills.Commit();

		totalDicipline.text = Wrapper.Instance.totalDiscipline.ToString();
		totalDicipline.Commit();


		for(int i=0; i<ninjas.Length; i++){
			ninjas[i].text = "X " + Wrapper.Instance.ninjasUsed[i];
			ninjas[i].Commit();
		}

		for(int i=0; i<powers.Length; i++){
			powers[i].text = "X " + Wrapper.Instance.powersUsed[i];
			powers[i].Commit();
		}

	}

	/// <summary>
	/// Text rows sit at y = -100*i - 50. Each later section starts 150 below the previous section's
	/// last row, plus 100 more, with rows 180 apart. With three text rows the last is at -250, so
	/// the first ninja lands at -500 and the second at -680. Every array must be non-empty, since
	/// the last element's y is read.
	/// </summary>
	public void Arrange(){
		for(int i=0; i<statText.Length; i++){
			statText[i].transform.localPosition = new Vector3(0, (-textSpread*i) - 50, statText[i].transform.localPosition.z);
		}
		int heightBuffer = (int)statText[statText.Length-1].transform.localPosition.y - sectionSpread;
		for(int i=0; i<statObjectNinjas.Length; i++){
			statObjectNinjas[i].transform.localPosition = new Vector3(0, heightBuffer +(-objectSpread*i) - 100, statObjectNinjas[i].transform.localPosition.z);
		}
		heightBuffer = (int)statObjectNinjas[statObjectNinjas.Length-1].transform.localPosition.y - sectionSpread;
		for(int i=0; i<statObjectPowers.Length; i++){
			statObjectPowers[i].transform.localPosition = new Vector3(0, heightBuffer +(-objectSpread*i) - 100, statObjectPowers[i].transform.localPosition.z);
		}

	}
}
