using UnityEngine;

/**************** Classes For Extracting Data from JSON text ******************/
[System.Serializable]
public class PROFILETYPE{
	public ProfileDataStruct[] game = new ProfileDataStruct[4];
}
/**************** Classes For Extracting Data from JSON text ******************/
