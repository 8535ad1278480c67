/*
 * When enabled, tints the material on lighting for the world at ChangeWorld.change.worldIndex, and
 * hides lighting when disabled. The colour starts at OffColor and tweens over timer seconds to
 * lockColor or onColor.
 */
using UnityEngine;

public class WorldMaterialChanger : MonoBehaviour {

    public static WorldMaterialChanger wmc;

    public GameObject lighting;  // this is game object has the material    

    public Color OffColor;
    public Color onColor;
    public Color lockColor;

    Color tempCol; 

    public float timer =0.2f;   

    /// <summary>
    /// GoKit tweens this property by its name, MatColor, so renaming it breaks the tween in
    /// SetMaterialColor.
    /// </summary>
    public Color MatColor
    {
        get { return lighting.GetComponent<MeshRenderer>().material.color; }
        set { lighting.GetComponent<MeshRenderer>().material.color = value; }
    }

    void OnEnable () {
        wmc = this;
        SetMaterialColor();
    }

    public void SetMaterialColor()
    {
        lighting.GetComponent<MeshRenderer>().material.color = OffColor;

        if (GameMaster.worlds[ChangeWorld.change.worldIndex].commingSoon == true) // if world is locked , set color to lock color
            tempCol = lockColor;

        // With 7 collected stars and 10 needed the world gets lockColor; with 10 or more it gets
        // onColor.
        else if (GameMaster.collectedStars < GameMaster.worlds[ChangeWorld.change.worldIndex].neededStarToOpen)  // if star isn't enough, set color to lock color
            tempCol = lockColor;
        else // otherwise set color to on color
            tempCol = onColor;
        // turn  on gameobject, change color
        lighting.SetActive(true);
        Go.to(this, timer, new GoTweenConfig().colorProp("MatColor", tempCol, false).setEaseType(GoEaseType.Linear));
    }


    private void OnDisable()
    {
        // turn off color object if it have. we do this for clean setting
        if(lighting !=null)
            lighting.SetActive(false);
    }
}
