/*
 * Cycles one material's "_Texture2" through a fixed list of camouflage textures loaded from
 * Resources. It moves to the next texture each time the accumulated frame time exceeds timeDelay
 * seconds, and wraps back to the first.
 */
using UnityEngine;

public class AutoCamoSwap : MonoBehaviour 
{
	private float timer;
	public float timeDelay = 1;
	
	private string[] camoNames = new string[]{"Camouflage_1", "Camouflage_2", "Camouflage_6", "Camouflage_20", "Camouflage_3", "Camouflage_11", "Camouflage_12", "Camouflage_15", "Digital_Camouflage_1", "Digital_Camouflage_3", "Digital_Camouflage_12", "Digital_Camouflage_18", "Digital_Camouflage_19"};
	
	private bool isInit=false;
	
	private int currentTex=0;
	
	private Texture2D[] camoTex;
	public  Material curMat;
	
	
	void Init()
	{
		camoTex = new Texture2D[camoNames.Length];
		
		for(int i = 0; i < camoNames.Length; i++)
		{
			camoTex[i] = Resources.Load("CamouflageTextures/"+camoNames[i]) as Texture2D;
		}
		
		// Replaces whatever material was assigned in the Inspector, so swaps go to this loaded
		// material.
		curMat = Resources.Load("Guns/00_Free/Materials/HK_MP5") as Material;
		
		isInit = true;
	}
	
	void Update()
	{
		if(!isInit)
		{
			Init();
		}
		
		timer += Time.deltaTime;
		
		if(timer > timeDelay)
		{
			// Leftover time is dropped: with timeDelay 1 and 0.3-second frames, the swap fires at
			// 1.2 and the extra 0.2 is lost.
			timer = 0;
			
			curMat.SetTexture("_Texture2", camoTex[currentTex]);
			currentTex++;
			
			if(currentTex >= camoTex.Length)
			{
				currentTex = 0;
			}
		}
	}
	
}
