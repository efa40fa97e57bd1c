/*
 * Fills one leaderboard row. Each instance has a 1-based Rank set in the inspector, and on Start
 * it copies that row's name (column 1) and points (column 9) from GameConstants.LB_Stats. A null
 * cell is skipped, so its label keeps its existing text.
 */
using UnityEngine;

public class LeaderBoard : MonoBehaviour {

	public int Rank;
	public GameObject Name, Points;
	
	void Start () {
		ShowLB(0);
	}
	
	void Update () {
	}

	void ShowLB(int delay){
		Debug.Log("GameConstants.LB_Stats["+Rank+"]="+Rank);
		// Row 16 also fills the shared Txt_MyRank label from its rank column.
		if(Rank == 16){
			GameObject.Find("Txt_MyRank").GetComponent<tk2dTextMesh>().text = GameConstants.LB_Stats[Rank-1,0];
			GameObject.Find("Txt_MyRank").GetComponent<tk2dTextMesh>().Commit();
		}
		if(GameConstants.LB_Stats[Rank-1,1] != null){
			Name.GetComponent<tk2dTextMesh>().text = GameConstants.LB_Stats[Rank-1,1];
			Name.GetComponent<tk2dTextMesh>().Commit();
		}
		if(GameConstants.LB_Stats[Rank-1,9] != null){
			Points.GetComponent<tk2dTextMesh>().text = GameConstants.LB_Stats[Rank-1,9];
			Points.GetComponent<tk2dTextMesh>().Commit();
		}
	}
}
