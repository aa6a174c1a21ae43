using UnityEngine;

public class ProjData : MonoBehaviour
{
    public int dmg;
    public string type;

    /// <summary>
    /// Unity does not use constructors for MonoBehaviour components: dmg and type are set on the
    /// component (in the inspector or on the prefab) instead.
    /// </summary>
    public ProjData(int dmg, string type)
    {
        this.dmg = dmg;
        this.type = type;
    }

    public int getDmg()
    {
        return dmg;
    }

    public string getType()
    {
        return type;
    }
}
