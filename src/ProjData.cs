using UnityEngine;

public class ProjData : MonoBehaviour
{
    private int dmg;
    private string type;

    /// <summary>
    /// Unity does not use constructors for MonoBehaviour components, so dmg and type stay at their
    /// defaults.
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
