/// <summary>
/// Shows a difficulty level on a row of pips by giving every background and main pip the colour at
/// that level's index, then clearing main pips above it; all three arrays must match in length.
/// </summary>
[System.Serializable]
public class DifficultyPipHandler : UnityEngine.MonoBehaviour
{
public UIButton[] pipsBkg;
public UIButton[] pipsMain;
public UnityEngine.Color[] pipColours;
public DifficultyPipHandler()
{
}
public  virtual  void SetDifficulty( int  newDiff)
{
    if (pipsBkg.Length!=pipsMain.Length || pipsBkg.Length!=pipColours.Length) 
    UnityEngine.Debug.Log("Error: Difficulty pip arrays have differing lengths - could not continue setting difficulty.");
    else {
    // Clamping keeps the colour index valid; with five pips, 9 becomes 4.
    newDiff = UnityEngine.Mathf.Clamp(newDiff,0,pipsBkg.Length-1);
    for (int i = 0; i<pipsBkg.Length; i++)
    {
    pipsBkg[i].SetColor(pipColours[newDiff]);
    pipsMain[i].SetColor(pipColours[newDiff]);
    // With difficulty 2, main pips 0 to 2 stay coloured and the rest turn transparent, while every
    // background keeps the colour.
    if (i>newDiff) pipsMain[i].SetColor(UnityEngine.Color.clear);
    }
    }
}
public  virtual  void Main()
{
}
}
