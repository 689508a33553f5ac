/*
 * Places numbered level markers on stacked map backgrounds by tapping. Start builds the
 * backgrounds and subscribes to taps; each tap hitting the Map layer either adds a marker numbered
 * by index or, when ClickToChange has selected a level, moves that marker. pos holds each marker's
 * local position with z zeroed, so marker n sits at pos[n-1]. Markers are found again by the name
 * level plus number, and ClickToSave and ClickToLoad write and rebuild pos through LevelPos.xml.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestLevelMap : MonoBehaviour {
	public Transform mapBgContainer;
	public Transform levelContainer;
    public Ray _ray;
    public RaycastHit _hit;
    public Camera _currentCamera;
	public UIInput input;
	
	private List<Vector3> pos = new List<Vector3>();
	private int index = 1;
	private bool isSelected = false;
	private int selectedLevel;
	private TestLevelCtrl selectedCtrl;

	private void InitMapBg(){
		for(int i=0;i<Config.mapNum;i++){
			// Backgrounds stack upward one windowHeight apart, less 2 units per step: map 2 sits
			// at 2*windowHeight-4.
			GameObject go = Instance.InitByLP(PrefabConfig.Level_Map_Bg, "Map_"+i, mapBgContainer, new Vector3(0, i * Config.windowHeight-2*i, 0));
			// Sprite names are 1-based: map 0 uses sprite 1.
			go.GetComponent<tk2dSprite>().SetSprite((i+1).ToString());
			go.transform.localScale = new Vector3(2,2,0);
		}
	}
	
	public void Show(){
		InitMapBg();
	}
	
	void Start () {
		Show ();
		EasyTouch.On_SimpleTap += Click;
		_currentCamera = Camera.mainCamera;
	}

	void OnDestroy(){
		// Removes the handler so the static tap event stops calling this destroyed object.
		EasyTouch.On_SimpleTap -= Click;
	}
	
	void Click(Gesture gesture){
		_ray = _currentCamera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(_ray,out _hit,Mathf.Infinity,1<<LayerMask.NameToLayer("Map"))){
			if (isSelected){
				Transform tmp =levelContainer.FindChild ("level"+selectedLevel.ToString());

				// DestroyImmediate removes the old marker now, so a later FindChild by this name
				// finds the new one rather than a marker still waiting for end-of-frame
				// destruction.
				DestroyImmediate(tmp.gameObject);
				GameObject go = Instance.InitByLP("LevelTest", "level"+selectedLevel, levelContainer, _hit.point,new Vector3(0.7f,0.7f,0.7f));
				go.GetComponent<TestLevelCtrl>().label.text = selectedLevel.ToString();
				Vector3 v = go.transform.localPosition;
				v.z = 0;
				// The moved marker keeps its number, so only its pos entry is overwritten.
				pos[selectedLevel-1] = v;
				isSelected = false;
			}else{
				// New markers take the next number: after markers 1 to 3, index is 4, so this tap
				// makes level4 and appends pos[3].
				GameObject go = Instance.InitByLP("LevelTest", "level"+index, levelContainer, _hit.point,new Vector3(0.7f,0.7f,0.7f));
				go.GetComponent<TestLevelCtrl>().label.text = index.ToString();
				Vector3 v = go.transform.localPosition;
				v.z = 0;
				pos.Add(v);
				index++;
			}

		}
	}
	
	//关卡按钮回调
	public void ClickToSave(){
		DataUtil.SaveEditorData("LevelPos.xml",pos);
	}
	
	public void ClickToClear(){
		pos.Clear();
		levelContainer.DestroyAllChildren();
		index = 1;
		isSelected = false;
	}
	
	public void ClickToChange(){
		print (input.value);
		// A press while a level is selected only deselects it, whatever the input holds.
		if (isSelected){
			selectedCtrl.UnSelected();
			isSelected = false;
			return;
		}
		if(input.value!= null && input.value!=string.Empty){
			// int.Parse throws a FormatException on text that is not a whole number.
			selectedLevel = int.Parse(input.value);
			print (selectedLevel);
			// Valid numbers run from 1 to index-1: with 3 markers index is 4, so 4 and 0 are
			// rejected.
			if(selectedLevel>=index || selectedLevel<1){
				Debug.LogError("No such level");
				return;
			}
			isSelected = true;
			selectedCtrl = levelContainer.FindChild("level"+selectedLevel.ToString()).GetComponent<TestLevelCtrl>();
			selectedCtrl.Selected();
		}

	}
	
	public void ClickToDelete(){
		// Removes only the highest-numbered marker; with no markers index falls to 0 and is put
		// back to 1 without deleting anything.
		index--;
		if(index<=0){
			index = 1;
			return;
		}
		GameObject go = levelContainer.FindChild("level"+index.ToString()).gameObject;
		// A selected level that goes is no longer selected.
		if (selectedLevel == index) isSelected = false;
		pos.RemoveAt(index-1);
		DestroyImmediate(go);
		
		
	}
	//读取数据表
	public void ClickToLoad(){
		levelContainer.DestroyAllChildren();
		isSelected = false;
		List<Vector3> loadedPos = DataUtil.LoadEditorData<List<Vector3>>("LevelPos.xml");
		if (loadedPos == null) {
			print ("file is empty");
			index = 1;
			return;
		}else{
			for(int i=0;i<loadedPos.Count;i++){
				GameObject go = Instance.InitByLP("LevelTest", "level"+(i+1).ToString(), levelContainer, loadedPos[i],new Vector3(0.7f,0.7f,0.7f));
				go.GetComponent<TestLevelCtrl>().label.text = (i+1).ToString();
			}
			// Numbering continues after the loaded markers, and the loaded list becomes pos.
			index = loadedPos.Count+1;
			pos = loadedPos;
		}
	}
}
