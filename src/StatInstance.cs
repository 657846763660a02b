using UnityEngine;

/// <summary>
/// Runtime value of one stat, with callbacks for change and for reaching zero.
/// </summary>
[System.Serializable]
public class StatInstance
{
    public delegate void voidDelegate();
    public float valeurStart;
    public float valeurActuel;
    public StatTypeSO typeStat;
    public voidDelegate onModify; // null if nothing to do when change
    public voidDelegate onZero; //null if nothing to do when get zero
}

/// <summary>
/// Asset type that identifies a stat, with its display name, colour and description.
/// </summary>
[CreateAssetMenu(fileName = "TypeSO", menuName = "MySO/TypeSO")]
public class StatTypeSO: ScriptableObject
{
    public string nameType;
    public Color colorType;
    [TextArea]
    public string description;
}
