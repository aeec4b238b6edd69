/*
 * Identifies a mission configuration by program category ID, program ID and an integer
 * configuration number; equality and hashing use all three, and it round-trips through XML as
 * attributes of one element.
 */
using System;
using System.Xml;

public class MissionConfigurationID
{
	//========================= 정의
	private String _pgmCtgID;	// 프로그램 카테고리 아이디
	private String _pgmID;		// 프로그램 아이디
	private int _msnCnfgID;  	// 이 프로그램이 가질 수 있는 미션 컨피규레이션:
								// ex) 미션 0.5 vs 미션 1 : 난이도 원데이 / 언리밋
	
	public MissionConfigurationID()
	{
	}
	
	public MissionConfigurationID(string pgmCtgID, string pgmID, int msnCnfgID)
	{
		_pgmCtgID = pgmCtgID;
		_pgmID = pgmID;
		_msnCnfgID = msnCnfgID;
	}
	
	//============================ 인스턴스 변수
	public string PgmCtgID {
		get {
			return _pgmCtgID;
		}
		set {
			_pgmCtgID = value;
		}
	}

	public string PgmID {
		get {
			return _pgmID;
		}
		set {
			_pgmID = value;
		}
	}

	public int MsnCnfgID {
		get {
			return _msnCnfgID;
		}
		set {
			_msnCnfgID = value;
		}
	}
	public override int GetHashCode ()
	{
		// Requires both strings non-null; the sum wraps on overflow rather than throwing in an
		// unchecked context.
		return _pgmCtgID.GetHashCode() + _pgmID.GetHashCode() + _msnCnfgID;
	}

	public override bool Equals (object obj)
	{
		return Equals (obj as MissionConfigurationID);
	}
	
	public bool Equals(MissionConfigurationID obj) {
		// Field-by-field match; a null string field on either side throws here.
		return obj != null && obj.PgmCtgID.Equals(this._pgmCtgID) && 
				obj.PgmID.Equals(this._pgmID) && obj.MsnCnfgID == this._msnCnfgID;
	}
	
	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement Node = doc.CreateElement("MissionConfigurationID");
		Node.SetAttribute( "PgmCtgID", _pgmCtgID.ToString() );
		Node.SetAttribute( "PgmID", _pgmID.ToString() );
		Node.SetAttribute( "MsnCnfgID", _msnCnfgID.ToString() );
		return Node;
	}
    /// <summary>
    /// Reads attributes written by SaveData; a missing attribute throws NullReferenceException, and
    /// a non-numeric MsnCnfgID makes int.Parse throw FormatException.
    /// </summary>
    public void LoadData(XmlNode xmlNode)
    {
        _pgmCtgID = xmlNode.Attributes["PgmCtgID"].InnerText;
        _pgmID = xmlNode.Attributes["PgmID"].InnerText;
        _msnCnfgID = int.Parse(xmlNode.Attributes["MsnCnfgID"].InnerText);
    }
}
