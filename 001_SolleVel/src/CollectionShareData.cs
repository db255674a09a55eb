/*
 * Carries the image and texts handed to the collection share page as IData; the constructor copies
 * each argument into its matching field without any checks.
 */
using SolleVel;
using UnityEngine;

public class CollectionShareData : IData
{
    public string name;
    public string ownerName;
    public string createrName;
    public string seqno;
    public string createTime;
    public Texture2D tex;

    /// <summary>
    /// Parameter order differs from field order: tex comes first.
    /// </summary>
    public CollectionShareData(Texture2D tex,string name, string ownerName, string createrName, string seqno, string createTime)
    {
        this.tex = tex;
        this.name = name;
        this.ownerName = ownerName;
        this.createrName = createrName;
        this.seqno = seqno;
        this.createTime = createTime;
    }
}
