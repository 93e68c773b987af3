/*
 * Stores the saved board and its score state as one fixed 654-byte record through DataManager,
 * with a lazily created singleton. The record holds 4 bytes per cube from offset 0, then hasRecord
 * at 640, the score factor at 641, the last score at 645, the new-cubes flag at 649 and the jewel
 * total at 650. The cube count comes from GameEngine's colum and row, so GameEngine must exist
 * before the first GetInstance call. The board must hold at most 160 cubes to fit below offset
 * 640.
 */
using UnityEngine;

public class RecordManager {
	private static RecordManager _instance;
	private const string RECORD_NAME="CubeDataRecord";
	private const int RECORD_LEN=654;
	
	private bool hasRecord;
	private int _scoreFactor;
	private int lastScore;
	private bool newCubes;
	private int totalJewels;
	
	private int[] _cubes;
	
	private RecordManager(){
		_cubes=new int[TOTAL_CUBE_NUM];
		Init();
	}
	
	private int TOTAL_CUBE_NUM{
		get{
			return 	GameEngine.GetInstance().colum*GameEngine.GetInstance().row;
		}
	}
	public static RecordManager GetInstance(){
		if(_instance==null){
			_instance=new RecordManager();
		}
		return _instance;
	}
	
	private void InitDefault(){
		hasRecord=false;
		_scoreFactor=1;
		lastScore=0;
		newCubes=false;
		this.totalJewels=0;
		for(int i=0;i<TOTAL_CUBE_NUM;i++){
			_cubes[i]=-2;
		}
	}
	
	private void Init(){
		ParseRecord(DataManager.loadRecord(RECORD_NAME));
	}
	private void ParseRecord(byte[] data){
		// Any record that is not exactly 654 bytes is replaced by defaults, with every cube set to
		// -2, and is written back at once. Later loads then find a valid record.
		if(data.Length==0||data.Length!=RECORD_LEN){
			Debug.Log("Record cube data parse failed.");
			InitDefault();
			Flush();
			return;
		}
		Debug.Log("User data parse record succeed.");
		for(var i=0;i<TOTAL_CUBE_NUM;i++){
			// BitConverter uses the machine's byte order for both reading and writing, so a record
			// reads back correctly on the device that wrote it.
			_cubes[i]=System.BitConverter.ToInt32(data,i*4);
		}
		hasRecord=System.BitConverter.ToBoolean(data,640);
		_scoreFactor=System.BitConverter.ToInt32(data,641);
	
		lastScore=System.BitConverter.ToInt32(data,645);
		
		newCubes=System.BitConverter.ToBoolean(data,649);
		this.totalJewels=System.BitConverter.ToInt32(data,650);
	}
	public void Flush(){
		byte[] buffer=new byte[RECORD_LEN];
		for(var i=0;i<TOTAL_CUBE_NUM;i++){
			BufferTool.CopyMemory(buffer,i*4,System.BitConverter.GetBytes(_cubes[i]),0,4);
		}
		BufferTool.CopyMemory(buffer,640,System.BitConverter.GetBytes(hasRecord),0,1);
		BufferTool.CopyMemory(buffer,641,System.BitConverter.GetBytes(_scoreFactor),0,4);
	
		BufferTool.CopyMemory(buffer,645,System.BitConverter.GetBytes(this.lastScore),0,4);
		
		BufferTool.CopyMemory(buffer,649,System.BitConverter.GetBytes(this.newCubes),0,1);
		
		BufferTool.CopyMemory(buffer,650,System.BitConverter.GetBytes(this.totalJewels),0,4);
		DataManager.saveRecord(RECORD_NAME,buffer);
	}
	public void SaveGame(int scoreFactor,int totalJewels, int score,int[,] cubeData,bool cubesAllNew = false){
		hasRecord=true;
		_scoreFactor=scoreFactor;
		lastScore=score;
		newCubes=cubesAllNew;
		this.totalJewels=totalJewels;
		
		for(var i=0;i<TOTAL_CUBE_NUM;i++){
			// Cubes are stored row-major. With colum 8, index 19 maps to [19/8, 19%8] = [2, 3],
			// and ReadCubeDataFromRecord reverses the same mapping.
			_cubes[i]=cubeData[i/GameEngine.GetInstance().colum,i%GameEngine.GetInstance().colum];
		}
		Flush();
	}
	
	public void SaveScore(int score){
		lastScore=score;
		Flush();
	}
	
	public void RemoveSavedGame(){
		Debug.Log("RecordManager RemoveSavedGame() enter");
		// Only the flag is cleared. The cube, score and jewel fields stay as they were and are
		// rewritten with it.
		hasRecord=false;
		Flush();
	}
	
	public bool HasRecord(){
		return hasRecord;
	}
	public int ScoreFactor{
		get{
			Debug.Log("RecordManager  _scoreFactor="+_scoreFactor);
			return _scoreFactor;
		}
	}
	public int Score{
		get{
			return lastScore;
		}
	}
	public bool CubesAllNew{
		get{
			return newCubes;
		}
	}
	public int TotalJewels{
		get{
			return totalJewels;
		}
	}
	
	public void ReadCubeDataFromRecord(int[,] cubeData){
		for(var i=0;i<TOTAL_CUBE_NUM;i++){
			Debug.Log("["+i+"]="+_cubes[i]);
			cubeData[i/GameEngine.GetInstance().colum,i%GameEngine.GetInstance().colum]=_cubes[i];
		}
	}

}
