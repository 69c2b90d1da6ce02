/*
 * Base for the menu bears. It holds the skinned renderer and the accessory objects. SwitchSkin
 * hides every accessory, shows the set that belongs to skin ids 0–6, and loads the matching
 * texture from Resources/Image/BearSkinMenu onto the renderer's material.
 */
using UnityEngine;

public class MenuBearBase : MonoBehaviour
{
    public SkinnedMeshRenderer render;
    public GameObject glass;
    public GameObject hat;
    public GameObject shoesLeft;
    public GameObject showRight;

    public GameObject jHat;
    public GameObject shield;

    public GameObject nHat;

    public GameObject hHat;
    public GameObject hShowesRight;
    public GameObject hShowesLeft;

    public GameObject cGlass;

    /// <summary>
    /// 配饰相关信息(障碍跑之前的原始结构)
    /// </summary>
    public void SwitchSkin(int id)
    {
        //关闭配饰
        hat.gameObject.SetActive(false);
        // Every accessory is hidden before the chosen set is shown, so switching from one skin to
        // another never leaves the earlier skin's pieces visible.
        glass.gameObject.SetActive(false);
        shoesLeft.gameObject.SetActive(false);
        showRight.gameObject.SetActive(false);

        jHat.gameObject.SetActive(false);
        shield.gameObject.SetActive(false);

        nHat.gameObject.SetActive(false);

        hHat.gameObject.SetActive(false);
        hShowesRight.SetActive(false);
        hShowesLeft.SetActive(false);

        cGlass.SetActive(false);

        string mat = string.Empty;
        // For example, id 4 shows hHat and both hShowes objects with texture Jiemianxiong_bear4.
        // For any id outside 0–6, every accessory stays hidden and no skin name is added to the
        // path.
        switch (id)
        {
            case 0:
                mat = "Jiemianxiong_bear0";
                break;
            case 1:
                mat = "Jiemianxiong_bear1";
                jHat.gameObject.SetActive(true);
                shield.gameObject.SetActive(true);
                break;
            case 2:
                mat = "Jiemianxiong_bear2";
                glass.gameObject.SetActive(true);
                break;
            case 3:
                mat = "Jiemianxiong_bear3";
                nHat.gameObject.SetActive(true);
                break;
            case 4:
                mat = "Jiemianxiong_bear4";
                hHat.gameObject.SetActive(true);
                hShowesRight.SetActive(true);
                hShowesLeft.SetActive(true);
                break;
            case 5:
                mat = "Jiemianxiong_bear5";
                hat.gameObject.SetActive(true);
                shoesLeft.gameObject.SetActive(true);
                showRight.gameObject.SetActive(true);
                break;
            case 6:
                mat = "Jiemianxiong_bear6";
                cGlass.SetActive(true);
                break;
        }
        // Reading render.material gives this renderer its own material instance, so the texture
        // change does not affect other bears that share the asset.
        render.material.mainTexture = Resources.Load<Texture>("Image/BearSkinMenu/" + mat);

    }
}
