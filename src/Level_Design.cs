/*
 * Builds a level's track at startup from one comma-separated line of the Game_Levels text
 * resource, chosen by the saved current_level value. Awake settles the level number; Start then
 * calls Read_File, which splits that line into tokens and strips suffixes for pickups, breakables,
 * animation speed, gap length and bridge scale into parallel arrays indexed by token position.
 * Start turns each token into a Cont_properties entry: it loads a prefab of the parsed name from
 * Resources and looks up the piece's forward, sideways and vertical sizes from fixed tables.
 * Instantiate_GameObjects then places the prefabs end to end using running offsets and attaches
 * Container_Properties for pickups and breakables.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level_Design : MonoBehaviour
{
    /// <summary>
    /// These are running placement offsets along z, x and y. Each placed piece starts at the
    /// current totals and then adds its own size to them.
    /// </summary>
    [HideInInspector]public float current_TrackLength;
    [HideInInspector] public float current_TrackWidth;
    [HideInInspector]public float current_Trackheight;


    /// <summary>
    /// Scratch reference that Start reuses for the prefab currently being loaded.
    /// </summary>
    GameObject container;
    /// <summary>
    /// Parallel arrays filled by Read_File and sized to the token count of the current level line;
    /// index j of each array describes token j.
    /// </summary>
    string[] containerName;
    int containerName_Length;
    /// <summary>
    /// Per-token forward length for GAP and Rod pieces; for Rod it is 22 times bridge_Scale.
    /// </summary>
    int[] GAP_Length;
    int[] bridge_Scale;

    string[] pickUp_Position;
    string[] pickUp_Name;
    int[] pickUp_Value;
    string[] breakAble_Name;
    string[] breakAble_Position;
    /// <summary>
    /// Per-token speed digit from an SP suffix, 0 when absent. Read_File replaces the whole array
    /// when it finds the level line.
    /// </summary>
    public int[] animSpeed;//### SP

    /// <summary>
    /// Serializable so that entries of GameItem_List can be shown and edited in the Unity
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class Cont_properties
    {

        public GameObject cont_Obj;
        public string cont_Obj_Name;
        public float cont_LengthFloat;
        public float cont_widthFloat;
        public float cont_heightFloat;
        public int bridge_Scale;
        public string pickUp_Pos;
        public string pickUp_Name;
        public int pickUp_Value;        
        public string breakAble_Pos;
        public string breakAble_Name;
        public int animationSpeed;
    }

    /// <summary>
    /// Start appends one entry per token in order, and that order is the order of pieces along the
    /// track. Any entries already present from the inspector come first and are placed too.
    /// </summary>
    public List<Cont_properties> GameItem_List = new List<Cont_properties>(1);

    /// <summary>
    /// Defaults to 1 and is overwritten in Awake from PlayerPrefs. It is 1-based, so level n reads
    /// line n-1 of the file.
    /// </summary>
    public static int Level_Number=1;

    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is kept.
    /// </summary>
    public static Level_Design instance;
    
    private void Awake()
    {
        instance = this;

        // A missing key and a stored 0 both become 1, so Level_Number is never 0 and Read_File
        // never looks for line -1.
        if (!PlayerPrefs.HasKey("current_level"))
        {
            PlayerPrefs.SetInt("current_level", 1);
        }

        if (PlayerPrefs.GetInt("current_level") == 0)
        {
            PlayerPrefs.SetInt("current_level", 1);
        }

        // Writes the preferences to disk now rather than waiting for the application to quit.
        PlayerPrefs.Save();

        Level_Number = PlayerPrefs.GetInt("current_level");
    }

    void Start()
    {
        // Read_File must run first, because the loop below indexes the arrays it allocates. If the
        // level line does not exist, containerName_Length stays 0 and nothing is built.
        Read_File();    
        //Container track Instantiating
        for (int i = 0; i < containerName_Length; i++)
        {
            // A missing resource gives null. Such an entry is kept in the list but skipped at
            // placement, so it does not advance the offsets.
            try
            {
                container = Resources.Load(containerName[i]) as GameObject;
            }
            catch
            {
                container = null;
            }
            // The parsed name is stored here, and placement later renames the instance to it.
            Cont_properties ga = new Cont_properties();
            ga.cont_Obj = container;
            ga.cont_Obj_Name = containerName[i];
            // The lookups use the parsed name, so all suffixes must already be stripped; for GAP
            // and Rod the index i selects the parsed length.
            ga.cont_LengthFloat = _Length(containerName[i], i);
            ga.cont_widthFloat = _width(containerName[i], i);
            ga.cont_heightFloat = _height(containerName[i], i);
            // Copies the per-token parse results; tokens without a suffix carry 0 or null here.
            ga.bridge_Scale = bridge_Scale[i];
            ga.pickUp_Pos = pickUp_Position[i];
            ga.pickUp_Name = pickUp_Name[i];
            ga.pickUp_Value = pickUp_Value[i];
            ga.breakAble_Name = breakAble_Name[i];
            ga.breakAble_Pos = breakAble_Position[i];
            ga.animationSpeed = animSpeed[i];
            GameItem_List.Add(ga);
        }
        Instantiate_GameObjects();
    }

    /// <summary>
    /// Sideways shift for the four named pieces: 27.4 units toward negative or positive x. Every
    /// other name returns 0.
    /// </summary>
    public float _width(string container_name, int no)
    {
        float width = 0;
        switch (container_name)
        {
            case "C_SM_HL":
            case "C_SG_HL":
                width = -27.4f;
                break;
            case "C_SM_HR":
            case "C_SG_HR":
                width = +27.4f;
                break;

            default:
                width = 0;
                break;
        }
        return width;
    }
    /// <summary>
    /// Vertical step of +4 or -4 for the four named pieces, 0 otherwise. _Length also gives these
    /// pieces 28.7 of forward travel.
    /// </summary>
    public float _height(string container_name, int no)
    {
        float height = 0;
        switch (container_name)
        {
            case "C_SGH":
            case "C_SMH":
                height = 4;
                break;
            case "C_SGD":
            case "C_SMD":
                height = -4;
                break;

            default:
                height = 0;
                break;
        }
        return height;
    }
    /// <summary>
    /// Returns how far along z the next piece starts after this one. GAP and Rod read
    /// GAP_Length[no], which Read_File fills. The four sideways pieces return 0, so they shift x
    /// without advancing z. Unknown names log a message and also return 0, so the next piece is
    /// placed at the same z.
    /// </summary>
    public float _Length(string container_name, int no)
    {
        float length = 0;

        switch (container_name)
        {
            case "C_RampS":
                length = 34;
                break;
            case "C_RampM":
                length = 36;
                break;
            case "C_RampL":
                length = 37;
                break;
            case "C_Chkpt":
                length = 9;
                break;
            case "GAP":
                length = GAP_Length[no];
                break;
            case "Rod":
                length = GAP_Length[no];
                break;

            case "Spiral_Large":
                length = 208;
                break;
            case "Spiral_LargeDouble":
                length = 416;
                break;
            case "Spiral_Small":
                length = 135;
                break;
            case "Spiral_SmallDouble":
                length = 270;
                break;


            case "C_SG":
            case "C_SM":
            case "C_Coins":
            case "C_SM_UPD":
            case "C_SG_UPD":
            case "C_Fire":
            case "C_Blade2":
            case "C_Blade3":
            case "C_Blade1":
            case "C_PMechine":
            case "Knife_Hurdle":
            case "Rotating_Hurdle":
            case "C_Barrier":
            case "C_SGTR":
            case "C_SGTL":
            case "C_SMTR":
            case "C_SMTL":
                length = 29.1f;
                break;


            case "R_Straight":
                length = 147;
                break;
            case "R_Curve":
                length = 98.6f;
                break;
            case "R_Curve1R":
            case "R_Curve1L":
                length = 105.47f;
                break;
            case "R_Curve2L":
            case "R_Curve2R":
                length = 296.3f;
                break;
            case "R_RoundL":
            case "R_RoundR":
                length = 99.3f;
                break;
            case "R_Curve3L":
            case "R_Curve3R":
                length = 153.56f;
                break;
            case "R_Curve4L":
            case "R_Curve4R":
                length = 279.9f;
                break;

            case "RingS":
                length = 14;
                break;
            case "RingM":
                length = 18;
                break;
            case "RingL":
                length = 25;
                break;
            case "TunnelS":
                length = 56.6f;
                break;
            case "TunnelS_Hurdle":
                length = 58;
                break;
            case "TunnelL":
            case "TunnelR":
                length = 105.6f;
                break;
            case "TunnelR_Hurdle":
            case "TunnelL_Hurdle":
                length = 108;
                break;

            case "R_Round":
                length = 34;
                break;

            case "C_Start":
                length = 18;
                break;
            case "C_Finish":
                length = 21;
                break;

            case "C_SM_HR":
            case "C_SM_HL":
            case "C_SG_HL":
            case "C_SG_HR":
                length = 0;
                break;

            case "C_SGH":
            case "C_SGD":
            case "C_SMD":
            case "C_SMH":
                length = 28.7f;
                break;

            default:
                length = 0;
                Debug.Log(container_name + " Length Not Found!");
                break;


        }
        return length;
    }

    /// <summary>
    /// Adds an empty entry with no prefab. Placement only happens in Start, so entries added after
    /// it are not placed.
    /// </summary>
    public void AddNew()
    {
        GameItem_List.Add(new Cont_properties());
    }
    /// <summary>
    /// An index outside the list throws ArgumentOutOfRangeException. Objects that are already
    /// placed are not removed.
    /// </summary>
    public void Remove(int index)
    {
        GameItem_List.RemoveAt(index);
    }
    //*******   Reading Inputs from Text Files   ***********//
    void Read_File()
    {
        // If Game_Levels is not in a Resources folder, textFile is null and the Split call below
        // throws.
        TextAsset textFile = (TextAsset)Resources.Load("Game_Levels", typeof(TextAsset));
        // One level per line. The line count is saved as totalLevels, and it includes an empty
        // last line when the file ends with a newline.
        string[] lines = textFile.text.Split('\n');

        int lineSize = lines.Length;

        PlayerPrefs.SetInt("totalLevels", lineSize);


        string pickupValue = @"[a-zA-z]+_[a-zA-z]+_[a-zA-z]+(\d+)";
        string hurdleValue = @"[a-zA-z]+_[a-zA-z]+(\d)_[a-zA-z]+(\d+)";
        string rodbridge = @"[a-zA-z]+_(\d+)";
        string rodbridgecoinvalue = @"[a-zA-z]+_(\d+)_[a-zA-z]+(\d+)";
        string bar_brl_drun_box = @"[a-zA-Z]_[a-zA-Z]+_[a-zA-Z]+_[a-zA-Z]+";

        for (int i = 0; i < lineSize; i++)
        {
            // Only the line for Level_Number is parsed, and the loop breaks after it.
            if (i == Level_Number - 1)
            {

                lines[i].Trim();
                // Each comma-separated token becomes one track piece. Trimming each token also
                // removes a trailing carriage return.
                string[] tokens = lines[i].Split(',');
                int ls = tokens.Length;

                containerName_Length = ls;
                // Every array is reallocated to the token count, so unparsed slots stay null or 0.
                // A pickUp_Value of 0 later means no pickup.
                containerName = new string[containerName_Length];
                GAP_Length = new int[containerName_Length];
                pickUp_Position = new string[containerName_Length];
                pickUp_Name = new string[containerName_Length];
                pickUp_Value = new int[containerName_Length];
                bridge_Scale = new int[containerName_Length];
                breakAble_Name = new string[containerName_Length];
                breakAble_Position = new string[containerName_Length];
                animSpeed = new int[containerName_Length];

                for (int j = 0; j < ls; j++)
                {
                    containerName[j] = tokens[j].Trim();
                    char[] charArray = tokens[j].Trim().ToCharArray();
                    int chLen = charArray.Length;                   

                    // Pickup suffix: '&' followed by a position, a name and one digit. Example:
                    // C_SG&MC3 gives value 3, name C, position M and base name C_SG.
                    if (chLen > 4 && charArray[chLen - 4].ToString().Equals("&"))
                    {
                        pickUp_Value[j] = int.Parse(charArray[chLen - 1].ToString());
                        pickUp_Name[j] = charArray[chLen - 2].ToString();
                        pickUp_Position[j] = charArray[chLen - 3].ToString();
                        string temCharArr = string.Empty;

                        for (int k = 0; k < chLen - 4; k++)
                        {
                            temCharArr += charArray[k].ToString();
                        }

                        containerName[j] = temCharArr;
                        tokens[j] = temCharArr;
                        // Re-read so the SP check below sees the name with the pickup suffix
                        // removed.
                        charArray = tokens[j].Trim().ToCharArray();
                        chLen = charArray.Length;
                    }
                    else if (chLen > 7 && charArray[chLen - 7].ToString().Equals("&"))
                    {
                        breakAble_Name[j] = charArray[chLen - 6].ToString() + charArray[chLen - 5].ToString() + charArray[chLen - 4].ToString();
                        breakAble_Position[j] = charArray[chLen - 2].ToString() + charArray[chLen - 1].ToString();
                        string temCharArr = string.Empty;

                        for (int k = 0; k < chLen - 7; k++)
                        {
                            temCharArr += charArray[k].ToString();
                        }

                        containerName[j] = temCharArr;
                        tokens[j] = temCharArr;
                        charArray = tokens[j].Trim().ToCharArray();
                        chLen = charArray.Length;
                    }
                    // Speed suffix: S, P and one digit, and the character before them is dropped
                    // along with the suffix. Example: C_Fire_SP4 gives speed 4 and name C_Fire. A
                    // token shorter than three characters makes this indexing throw.
                    if((charArray[chLen - 3].ToString() + charArray[chLen - 2].ToString()).Equals("SP"))
                    {
                        animSpeed[j] = int.Parse(charArray[chLen - 1].ToString());
                        string temCharArr = string.Empty;

                        for (int k = 0; k < chLen - 4; k++)
                        {
                            temCharArr += charArray[k].ToString();
                        }

                        containerName[j] = temCharArr;
                        tokens[j] = temCharArr;
                    }

                    // Name-and-number form for GAP and Rod. Example: GAP_12 reads two digits and
                    // sets length 12. A GAP with one digit, or a name too short to read three
                    // characters, falls into the outer catch and the name becomes empty.
                    Match match1 = Regex.Match(containerName[j], rodbridge, RegexOptions.IgnoreCase);
                    if (match1.Success)
                    {
                        char[] charArray1 = tokens[j].Trim().ToCharArray();
                        try
                        {
                            // Names that match the pattern but start with neither GAP nor Rod pass
                            // through unchanged.
                            if (charArray1[0].ToString() + charArray1[1].ToString() + charArray1[2].ToString() == "GAP")
                            {

                                GAP_Length[j] = int.Parse(charArray1[4].ToString()+ charArray1[5].ToString());
                                containerName[j] = "GAP";
                            }
                            else if (charArray1[0].ToString() + charArray1[1].ToString() + charArray1[2].ToString() == "Rod")
                            {

                                // Only one digit is read, so Rod_3 gives scale 3 and length 66,
                                // while Rod_12 gives scale 1. A non-digit falls back to scale 1
                                // and length 22.
                                try
                                {
                                    int temp = int.Parse(charArray1[4].ToString());
                                    GAP_Length[j] = temp * 22;
                                    bridge_Scale[j] = temp;


                                    // Rod with a coin tail. Example: Rod_2_C4 gives value 4 and
                                    // name C, with the position fixed to M.
                                    Match matchResultRod = Regex.Match(containerName[j], rodbridgecoinvalue, RegexOptions.IgnoreCase);

                                    if (matchResultRod.Success)
                                    {

                                        char[] chData = containerName[j].ToCharArray();
                                        int len = chData.Length;
                                        pickUp_Value[j] = int.Parse(chData[len - 1].ToString());
                                        pickUp_Name[j] = chData[len - 2].ToString();
                                        pickUp_Position[j] = "M";
                                    }
                                }
                                catch
                                {
                                    GAP_Length[j] = 22;
                                    bridge_Scale[j] = 1;
                                }

                                // The name is reduced to Rod whatever followed it, so Start loads
                                // the Rod prefab and _Length reads GAP_Length.
                                containerName[j] = "Rod";
                            }
                        }
                        catch
                        {
                            containerName[j] = string.Empty;
                        }
                    }

                    // Coin tail without '&'. Example: C_Coins_MC5 gives value 5, name C, position
                    // M and base C_Coins; the underscore before the last three characters is
                    // dropped. Each later pattern sees the name that the earlier steps left.
                    Match matchResult = Regex.Match(containerName[j], pickupValue, RegexOptions.IgnoreCase);

                    if (matchResult.Success)
                    {
                        char[] chData = containerName[j].ToCharArray();

                        int valueLength = chData.Length;
                        pickUp_Value[j] = int.Parse(chData[valueLength - 1].ToString());
                        pickUp_Name[j] = chData[valueLength - 2].ToString();
                        pickUp_Position[j] = chData[valueLength - 3].ToString();
                        string tempRemoved = string.Empty;

                        for (int k = 0; k < valueLength - 4; k++)
                        {
                            tempRemoved += chData[k].ToString();
                        }
                        containerName[j] = tempRemoved.Trim();
                        // _Coins_(Mag,Dou,Fly,Coi)(0-9)
                    }

                    // Hurdle name with a digit. Example: C_Blade2_MC3 gives value 3, name C,
                    // position M and base C_Blade2.
                    Match matchResult1 = Regex.Match(containerName[j], hurdleValue, RegexOptions.IgnoreCase);

                    if (matchResult1.Success)
                    {
                        char[] chData = containerName[j].ToCharArray();

                        int valueLength = chData.Length;
                        pickUp_Value[j] = int.Parse(chData[valueLength - 1].ToString());
                        pickUp_Name[j] = chData[valueLength - 2].ToString();
                        pickUp_Position[j] = chData[valueLength - 3].ToString();
                        string tempRemoved = string.Empty;

                        for (int k = 0; k < valueLength - 4; k++)
                        {
                            tempRemoved += chData[k].ToString();
                        }
                        containerName[j] = tempRemoved.Trim();


                    }

                    //Breakable_Item_Dru_00

                    Match matchResult2 = Regex.Match(containerName[j], bar_brl_drun_box, RegexOptions.IgnoreCase);

                    // Four letter groups without '&'. Example: C_SG_Box_MR gives Box, MR and base
                    // C_SG. The fixed offsets assume a four-character base and at least eleven
                    // characters.
                    if (matchResult2.Success)
                    {
                        char[] chData = containerName[j].ToCharArray();
                        breakAble_Name[j] = chData[5].ToString() + chData[6].ToString() + chData[7].ToString();
                        breakAble_Position[j] = chData[9].ToString() + chData[10].ToString();
                        containerName[j] = chData[0].ToString() + chData[1].ToString() + chData[2].ToString() + chData[3].ToString();

                    }
                    
                }
                break;              
            }
        }
    }

    /// <summary>
    /// Offsets are measured from this object's position. Each piece is placed at the current totals
    /// before adding its own size. Example: C_Start (18) then C_SG (29.1) are placed at z 0 and z
    /// 18, and the next piece at z 47.1.
    /// </summary>
    void Instantiate_GameObjects()
    {
        foreach (Cont_properties gi in GameItem_List)
        {
            if (gi.cont_Obj != null)
            {
                // The prefab's own rotation is used, not this object's rotation.
                GameObject con = Instantiate(gi.cont_Obj, this.transform.position + new Vector3(current_TrackWidth, current_Trackheight, current_TrackLength), gi.cont_Obj.transform.rotation);

                con.name = gi.cont_Obj_Name;

                if (gi.cont_Obj_Name.Equals("Rod"))
                {
                    // Stretches the bridge along z by its scale, which matches the 22-per-scale
                    // length held in GAP_Length.
                    con.transform.localScale = new Vector3(1, 1, gi.bridge_Scale);
                }

                current_TrackLength += gi.cont_LengthFloat;
                current_TrackWidth += gi.cont_widthFloat;
                current_Trackheight += gi.cont_heightFloat;
                // A pickup component is added only for a positive value, so 0 means no pickup.
                if (gi.pickUp_Value > 0)
                {
                    con.AddComponent<Container_Properties>();
                    con.GetComponent<Container_Properties>().Set_Value(gi.pickUp_Pos, gi.pickUp_Name, gi.pickUp_Value);
                }

                if (gi.breakAble_Name != null)
                {
                    // Breakable names other than these four are ignored.
                    if (gi.breakAble_Name.Equals("Dru") || gi.breakAble_Name.Equals("Brl") || gi.breakAble_Name.Equals("Box") || gi.breakAble_Name.Equals("Bar"))
                    {
                        con.AddComponent<Container_Properties>().Set_Value(gi.breakAble_Pos, gi.breakAble_Name, 0);
                    }
                }
            }
            // The sleep blocks the main thread inside Start for 100 ms per entry, skipped entries
            // included, so 20 entries hold up startup for about two seconds.
            System.Threading.Thread.Sleep(100);
        }
    }

    public void Change_Value()
    {

    }
}
