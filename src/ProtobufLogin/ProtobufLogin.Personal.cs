/*
 * Protocol Buffers messages for a player's personal data, plus the enum that serves as their Type
 * field. Each class keeps its fields in private members behind properties and implements
 * Google.Protobuf's IMessage. WriteTo and CalculateSize emit only fields that differ from zero,
 * false or empty. The two MergeFrom overloads fill fields from another instance or from a stream.
 * Tags a class does not know go into an unknown-field set, which is written out again after the
 * known fields. Each class takes its descriptor from ProtobufLoginReflection by index, 1 to 4 in
 * the order the classes appear.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtobufLogin {

  #region Enums
  /// <summary>
  /// Values travel as varints. StrNickName is 0, the proto3 default, so a Type of StrNickName is
  /// never written, and a Type that was never set reads back as StrNickName.
  /// </summary>
  public enum ModifyPersonalType {
    /// <summary>
    /// OriginalName keeps the schema's spelling for reflection and JSON, while the C# member
    /// carries the converted name.
    /// </summary>
    [pbr::OriginalName("strNickName")] StrNickName = 0,
    [pbr::OriginalName("strPassPortID")] StrPassPortId = 1,
    [pbr::OriginalName("strCity")] StrCity = 2,
    [pbr::OriginalName("dwGender")] DwGender = 3,
    [pbr::OriginalName("strBirthday")] StrBirthday = 4,
  }

  #endregion

  #region Messages
  /// <summary>
  /// Twenty-five scalar and string fields, numbered 1 to 25 in declaration order.
  /// </summary>
  public sealed class PBF_MB_CustomUserDataInfo : pb::IMessage<PBF_MB_CustomUserDataInfo>
  {
    /// <summary>
    /// A single shared parser; its factory creates an empty instance for each parse.
    /// </summary>
    private static readonly pb::MessageParser<PBF_MB_CustomUserDataInfo> _parser = new pb::MessageParser<PBF_MB_CustomUserDataInfo>(() => new PBF_MB_CustomUserDataInfo());
    /// <summary>
    /// Null until a tag this class does not know is read or merged in. Equals, GetHashCode, WriteTo
    /// and CalculateSize all treat null as having no unknown fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<PBF_MB_CustomUserDataInfo> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 1 in the file's message list; the other classes here use 2, 3 and 4.
      get { return global::ProtobufLogin.ProtobufLoginReflection.Descriptor.MessageTypes[1]; }
    }

    /// <summary>
    /// The non-generic IMessage view returns the same static descriptor.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Every number starts at zero, every bool at false and every string at empty, which are
    /// exactly the values WriteTo leaves out.
    /// </summary>
    public PBF_MB_CustomUserDataInfo() {
    }

    /// <summary>
    /// Every field is copied. Strings are immutable, so the copy shares them. The unknown-field set
    /// is cloned, so the copy and the original never share one set.
    /// </summary>
    public PBF_MB_CustomUserDataInfo(PBF_MB_CustomUserDataInfo other) : this() {
      nIDBunch_ = other.nIDBunch_;
      active_ = other.active_;
      byCannonLevel_ = other.byCannonLevel_;
      nVIPLevel_ = other.nVIPLevel_;
      nUserLevel_ = other.nUserLevel_;
      llDiamondCount_ = other.llDiamondCount_;
      bIsFirstPurchase_ = other.bIsFirstPurchase_;
      bIsMonthCardUser_ = other.bIsMonthCardUser_;
      llFishExp_ = other.llFishExp_;
      llExperienceUp_ = other.llExperienceUp_;
      llExperienceDown_ = other.llExperienceDown_;
      isSignIn_ = other.isSignIn_;
      bBindingId_ = other.bBindingId_;
      messageDetail_ = other.messageDetail_;
      cbRenameCard_ = other.cbRenameCard_;
      wFaceFrameID_ = other.wFaceFrameID_;
      llCurPayALL_ = other.llCurPayALL_;
      nMemberOrder_ = other.nMemberOrder_;
      dwCurTime_ = other.dwCurTime_;
      giftShowCount_ = other.giftShowCount_;
      strRealName_ = other.strRealName_;
      strPassPortID_ = other.strPassPortID_;
      strCity_ = other.strCity_;
      dwGender_ = other.dwGender_;
      strBirthday_ = other.strBirthday_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Produces a field-by-field copy through the copy constructor.
    /// </summary>
    public PBF_MB_CustomUserDataInfo Clone() {
      return new PBF_MB_CustomUserDataInfo(this);
    }

    /// <summary>Field number for the "nIDBunch" field.</summary>
    public const int NIDBunchFieldNumber = 1;
    /// <summary>
    /// Field 1 is an unsigned varint, and its wire tag is 1 &lt;&lt; 3 | 0 = 8.
    /// </summary>
    private uint nIDBunch_;
    /// <summary>
    /// Integer and bool setters take any value without a range check, so a negative int is stored
    /// exactly as given.
    /// </summary>
    public uint NIDBunch {
      get { return nIDBunch_; }
      set {
        nIDBunch_ = value;
      }
    }

    /// <summary>Field number for the "active_" field.</summary>
    public const int ActiveFieldNumber = 2;
    /// <summary>
    /// Signed int32 fields are written as varints. Under the protobuf rules a negative value is
    /// sign-extended to ten bytes, while a small positive value takes one byte.
    /// </summary>
    private int active_;
    public int Active {
      get { return active_; }
      set {
        active_ = value;
      }
    }

    /// <summary>Field number for the "byCannonLevel" field.</summary>
    public const int ByCannonLevelFieldNumber = 3;
    private uint byCannonLevel_;
    public uint ByCannonLevel {
      get { return byCannonLevel_; }
      set {
        byCannonLevel_ = value;
      }
    }

    /// <summary>Field number for the "nVIPLevel" field.</summary>
    public const int NVIPLevelFieldNumber = 4;
    private int nVIPLevel_;
    public int NVIPLevel {
      get { return nVIPLevel_; }
      set {
        nVIPLevel_ = value;
      }
    }

    /// <summary>Field number for the "nUserLevel" field.</summary>
    public const int NUserLevelFieldNumber = 5;
    private int nUserLevel_;
    public int NUserLevel {
      get { return nUserLevel_; }
      set {
        nUserLevel_ = value;
      }
    }

    /// <summary>Field number for the "llDiamondCount" field.</summary>
    public const int LlDiamondCountFieldNumber = 6;
    /// <summary>
    /// 64-bit counts use int64 varints, and 48 = 6 &lt;&lt; 3 is the tag written for this field.
    /// </summary>
    private long llDiamondCount_;
    public long LlDiamondCount {
      get { return llDiamondCount_; }
      set {
        llDiamondCount_ = value;
      }
    }

    /// <summary>Field number for the "bIsFirstPurchase" field.</summary>
    public const int BIsFirstPurchaseFieldNumber = 7;
    /// <summary>
    /// A bool costs one tag byte and one value byte, which is the 1 + 1 in CalculateSize.
    /// </summary>
    private bool bIsFirstPurchase_;
    public bool BIsFirstPurchase {
      get { return bIsFirstPurchase_; }
      set {
        bIsFirstPurchase_ = value;
      }
    }

    /// <summary>Field number for the "bIsMonthCardUser" field.</summary>
    public const int BIsMonthCardUserFieldNumber = 8;
    private bool bIsMonthCardUser_;
    public bool BIsMonthCardUser {
      get { return bIsMonthCardUser_; }
      set {
        bIsMonthCardUser_ = value;
      }
    }

    /// <summary>Field number for the "llFishExp" field.</summary>
    public const int LlFishExpFieldNumber = 9;
    private long llFishExp_;
    public long LlFishExp {
      get { return llFishExp_; }
      set {
        llFishExp_ = value;
      }
    }

    /// <summary>Field number for the "llExperienceUp" field.</summary>
    public const int LlExperienceUpFieldNumber = 10;
    /// <summary>
    /// Fields 10 and 11 (up and down) are int64 values with tags 80 and 88.
    /// </summary>
    private long llExperienceUp_;
    public long LlExperienceUp {
      get { return llExperienceUp_; }
      set {
        llExperienceUp_ = value;
      }
    }

    /// <summary>Field number for the "llExperienceDown" field.</summary>
    public const int LlExperienceDownFieldNumber = 11;
    private long llExperienceDown_;
    public long LlExperienceDown {
      get { return llExperienceDown_; }
      set {
        llExperienceDown_ = value;
      }
    }

    /// <summary>Field number for the "IsSignIn" field.</summary>
    public const int IsSignInFieldNumber = 12;
    /// <summary>
    /// This is an int32, not a bool, so values other than 0 and 1 keep their number.
    /// </summary>
    private int isSignIn_;
    public int IsSignIn {
      get { return isSignIn_; }
      set {
        isSignIn_ = value;
      }
    }

    /// <summary>Field number for the "bBindingId" field.</summary>
    public const int BBindingIdFieldNumber = 13;
    private bool bBindingId_;
    public bool BBindingId {
      get { return bBindingId_; }
      set {
        bBindingId_ = value;
      }
    }

    /// <summary>Field number for the "MessageDetail" field.</summary>
    public const int MessageDetailFieldNumber = 14;
    /// <summary>
    /// Strings start empty and the setter rejects null through CheckNotNull, so no string field
    /// here is ever null and the Length checks below cannot throw.
    /// </summary>
    private string messageDetail_ = "";
    public string MessageDetail {
      get { return messageDetail_; }
      set {
        messageDetail_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cbRenameCard" field.</summary>
    public const int CbRenameCardFieldNumber = 15;
    private int cbRenameCard_;
    public int CbRenameCard {
      get { return cbRenameCard_; }
      set {
        cbRenameCard_ = value;
      }
    }

    /// <summary>Field number for the "wFaceFrameID" field.</summary>
    public const int WFaceFrameIDFieldNumber = 16;
    /// <summary>
    /// From field 16 on, tags exceed 127 and need two varint bytes: 16 &lt;&lt; 3 = 128 is written
    /// as 128, 1.
    /// </summary>
    private int wFaceFrameID_;
    public int WFaceFrameID {
      get { return wFaceFrameID_; }
      set {
        wFaceFrameID_ = value;
      }
    }

    /// <summary>Field number for the "llCurPayALL" field.</summary>
    public const int LlCurPayALLFieldNumber = 17;
    private long llCurPayALL_;
    public long LlCurPayALL {
      get { return llCurPayALL_; }
      set {
        llCurPayALL_ = value;
      }
    }

    /// <summary>Field number for the "nMemberOrder" field.</summary>
    public const int NMemberOrderFieldNumber = 18;
    private int nMemberOrder_;
    public int NMemberOrder {
      get { return nMemberOrder_; }
      set {
        nMemberOrder_ = value;
      }
    }

    /// <summary>Field number for the "dwCurTime" field.</summary>
    public const int DwCurTimeFieldNumber = 19;
    /// <summary>
    /// Unsigned varint with tag 152 = 19 &lt;&lt; 3.
    /// </summary>
    private uint dwCurTime_;
    public uint DwCurTime {
      get { return dwCurTime_; }
      set {
        dwCurTime_ = value;
      }
    }

    /// <summary>Field number for the "GiftShowCount" field.</summary>
    public const int GiftShowCountFieldNumber = 20;
    private int giftShowCount_;
    public int GiftShowCount {
      get { return giftShowCount_; }
      set {
        giftShowCount_ = value;
      }
    }

    /// <summary>Field number for the "strRealName" field.</summary>
    public const int StrRealNameFieldNumber = 21;
    /// <summary>
    /// Field 21 is a length-delimited string: 21 &lt;&lt; 3 | 2 = 170, written as 170, 1.
    /// </summary>
    private string strRealName_ = "";
    public string StrRealName {
      get { return strRealName_; }
      set {
        strRealName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "strPassPortID" field.</summary>
    public const int StrPassPortIDFieldNumber = 22;
    private string strPassPortID_ = "";
    public string StrPassPortID {
      get { return strPassPortID_; }
      set {
        strPassPortID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "strCity" field.</summary>
    public const int StrCityFieldNumber = 23;
    private string strCity_ = "";
    public string StrCity {
      get { return strCity_; }
      set {
        strCity_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "dwGender" field.</summary>
    public const int DwGenderFieldNumber = 24;
    private int dwGender_;
    public int DwGender {
      get { return dwGender_; }
      set {
        dwGender_ = value;
      }
    }

    /// <summary>Field number for the "strBirthday" field.</summary>
    public const int StrBirthdayFieldNumber = 25;
    /// <summary>
    /// Field 25 is the last one; its tag 25 &lt;&lt; 3 | 2 = 202 is written as 202, 1.
    /// </summary>
    private string strBirthday_ = "";
    public string StrBirthday {
      get { return strBirthday_; }
      set {
        strBirthday_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// A null argument or one of another type becomes null through "as" and compares unequal.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as PBF_MB_CustomUserDataInfo);
    }

    /// <summary>
    /// Compares by value, field by field, and then compares the unknown-field sets.
    /// </summary>
    public bool Equals(PBF_MB_CustomUserDataInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (NIDBunch != other.NIDBunch) return false;
      if (Active != other.Active) return false;
      if (ByCannonLevel != other.ByCannonLevel) return false;
      if (NVIPLevel != other.NVIPLevel) return false;
      if (NUserLevel != other.NUserLevel) return false;
      if (LlDiamondCount != other.LlDiamondCount) return false;
      if (BIsFirstPurchase != other.BIsFirstPurchase) return false;
      if (BIsMonthCardUser != other.BIsMonthCardUser) return false;
      if (LlFishExp != other.LlFishExp) return false;
      if (LlExperienceUp != other.LlExperienceUp) return false;
      if (LlExperienceDown != other.LlExperienceDown) return false;
      if (IsSignIn != other.IsSignIn) return false;
      if (BBindingId != other.BBindingId) return false;
      // Strings compare by content under the C# != operator.
      if (MessageDetail != other.MessageDetail) return false;
      if (CbRenameCard != other.CbRenameCard) return false;
      if (WFaceFrameID != other.WFaceFrameID) return false;
      if (LlCurPayALL != other.LlCurPayALL) return false;
      if (NMemberOrder != other.NMemberOrder) return false;
      if (DwCurTime != other.DwCurTime) return false;
      if (GiftShowCount != other.GiftShowCount) return false;
      if (StrRealName != other.StrRealName) return false;
      if (StrPassPortID != other.StrPassPortID) return false;
      if (StrCity != other.StrCity) return false;
      if (DwGender != other.DwGender) return false;
      if (StrBirthday != other.StrBirthday) return false;
      // The static object.Equals treats two null sets as equal and one null set as unequal;
      // otherwise UnknownFieldSet's own Equals decides.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field that differs from its default. Defaults add
    /// nothing, so a message with all defaults and no unknown fields hashes to 1.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (NIDBunch != 0) hash ^= NIDBunch.GetHashCode();
      if (Active != 0) hash ^= Active.GetHashCode();
      if (ByCannonLevel != 0) hash ^= ByCannonLevel.GetHashCode();
      if (NVIPLevel != 0) hash ^= NVIPLevel.GetHashCode();
      if (NUserLevel != 0) hash ^= NUserLevel.GetHashCode();
      if (LlDiamondCount != 0L) hash ^= LlDiamondCount.GetHashCode();
      // Testing != false is the same as testing the bool itself.
      if (BIsFirstPurchase != false) hash ^= BIsFirstPurchase.GetHashCode();
      if (BIsMonthCardUser != false) hash ^= BIsMonthCardUser.GetHashCode();
      if (LlFishExp != 0L) hash ^= LlFishExp.GetHashCode();
      if (LlExperienceUp != 0L) hash ^= LlExperienceUp.GetHashCode();
      if (LlExperienceDown != 0L) hash ^= LlExperienceDown.GetHashCode();
      if (IsSignIn != 0) hash ^= IsSignIn.GetHashCode();
      if (BBindingId != false) hash ^= BBindingId.GetHashCode();
      if (MessageDetail.Length != 0) hash ^= MessageDetail.GetHashCode();
      if (CbRenameCard != 0) hash ^= CbRenameCard.GetHashCode();
      if (WFaceFrameID != 0) hash ^= WFaceFrameID.GetHashCode();
      if (LlCurPayALL != 0L) hash ^= LlCurPayALL.GetHashCode();
      if (NMemberOrder != 0) hash ^= NMemberOrder.GetHashCode();
      if (DwCurTime != 0) hash ^= DwCurTime.GetHashCode();
      if (GiftShowCount != 0) hash ^= GiftShowCount.GetHashCode();
      if (StrRealName.Length != 0) hash ^= StrRealName.GetHashCode();
      if (StrPassPortID.Length != 0) hash ^= StrPassPortID.GetHashCode();
      if (StrCity.Length != 0) hash ^= StrCity.GetHashCode();
      if (DwGender != 0) hash ^= DwGender.GetHashCode();
      if (StrBirthday.Length != 0) hash ^= StrBirthday.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Returns JSON text for logs and debugging, through JsonFormatter's diagnostic form.
    /// </summary>
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in number order and skips any field still at its default. Each field is
    /// preceded by its tag, computed as number &lt;&lt; 3 | wire type, where the wire type is 0 for
    /// varints and 2 for strings.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (NIDBunch != 0) {
        output.WriteRawTag(8);
        // WriteUInt32 writes a plain varint; a value of 0 never reaches this point.
        output.WriteUInt32(NIDBunch);
      }
      if (Active != 0) {
        output.WriteRawTag(16);
        // WriteInt32 sign-extends negatives, so -1 takes ten bytes here.
        output.WriteInt32(Active);
      }
      if (ByCannonLevel != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(ByCannonLevel);
      }
      if (NVIPLevel != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(NVIPLevel);
      }
      if (NUserLevel != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(NUserLevel);
      }
      if (LlDiamondCount != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(LlDiamondCount);
      }
      if (BIsFirstPurchase != false) {
        output.WriteRawTag(56);
        output.WriteBool(BIsFirstPurchase);
      }
      if (BIsMonthCardUser != false) {
        output.WriteRawTag(64);
        output.WriteBool(BIsMonthCardUser);
      }
      if (LlFishExp != 0L) {
        output.WriteRawTag(72);
        output.WriteInt64(LlFishExp);
      }
      if (LlExperienceUp != 0L) {
        output.WriteRawTag(80);
        output.WriteInt64(LlExperienceUp);
      }
      if (LlExperienceDown != 0L) {
        output.WriteRawTag(88);
        output.WriteInt64(LlExperienceDown);
      }
      if (IsSignIn != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(IsSignIn);
      }
      if (BBindingId != false) {
        output.WriteRawTag(104);
        output.WriteBool(BBindingId);
      }
      if (MessageDetail.Length != 0) {
        // 114 = 14 << 3 | 2, meaning field 14, length-delimited.
        output.WriteRawTag(114);
        output.WriteString(MessageDetail);
      }
      if (CbRenameCard != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(CbRenameCard);
      }
      if (WFaceFrameID != 0) {
        // A varint carries 7 bits per byte plus a continuation bit, so 128 becomes 0x80 followed
        // by 0x01, which are the two arguments here.
        output.WriteRawTag(128, 1);
        output.WriteInt32(WFaceFrameID);
      }
      if (LlCurPayALL != 0L) {
        output.WriteRawTag(136, 1);
        output.WriteInt64(LlCurPayALL);
      }
      if (NMemberOrder != 0) {
        output.WriteRawTag(144, 1);
        output.WriteInt32(NMemberOrder);
      }
      if (DwCurTime != 0) {
        output.WriteRawTag(152, 1);
        output.WriteUInt32(DwCurTime);
      }
      if (GiftShowCount != 0) {
        // 160 = 20 << 3, written as 160, 1.
        output.WriteRawTag(160, 1);
        output.WriteInt32(GiftShowCount);
      }
      if (StrRealName.Length != 0) {
        output.WriteRawTag(170, 1);
        output.WriteString(StrRealName);
      }
      if (StrPassPortID.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(StrPassPortID);
      }
      if (StrCity.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(StrCity);
      }
      if (DwGender != 0) {
        output.WriteRawTag(192, 1);
        output.WriteInt32(DwGender);
      }
      if (StrBirthday.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(StrBirthday);
      }
      // Unknown fields always go last, after every known field.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Mirrors WriteTo byte for byte: a 1-byte tag for fields 1 to 15, a 2-byte tag for fields 16
    /// to 25, plus the size of each value. When a field is added, the two methods have to change
    /// together.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (NIDBunch != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(NIDBunch);
      }
      if (Active != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Active);
      }
      if (ByCannonLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ByCannonLevel);
      }
      if (NVIPLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NVIPLevel);
      }
      if (NUserLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NUserLevel);
      }
      if (LlDiamondCount != 0L) {
        // For example, LlDiamondCount = 300 needs 2 varint bytes, so it adds 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LlDiamondCount);
      }
      if (BIsFirstPurchase != false) {
        size += 1 + 1;
      }
      if (BIsMonthCardUser != false) {
        size += 1 + 1;
      }
      if (LlFishExp != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LlFishExp);
      }
      if (LlExperienceUp != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LlExperienceUp);
      }
      if (LlExperienceDown != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LlExperienceDown);
      }
      if (IsSignIn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IsSignIn);
      }
      if (BBindingId != false) {
        size += 1 + 1;
      }
      if (MessageDetail.Length != 0) {
        // ComputeStringSize counts the length prefix and the UTF-8 bytes. "abc" gives 1 + 3 = 4,
        // so the field adds 1 + 4 = 5 in all.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MessageDetail);
      }
      if (CbRenameCard != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CbRenameCard);
      }
      if (WFaceFrameID != 0) {
        // Field 16's tag takes two bytes, hence the 2 +.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(WFaceFrameID);
      }
      if (LlCurPayALL != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LlCurPayALL);
      }
      if (NMemberOrder != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(NMemberOrder);
      }
      if (DwCurTime != 0) {
        // Uses the unsigned size, matching WriteUInt32 in WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(DwCurTime);
      }
      if (GiftShowCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(GiftShowCount);
      }
      if (StrRealName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(StrRealName);
      }
      if (StrPassPortID.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(StrPassPortID);
      }
      if (StrCity.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(StrCity);
      }
      if (DwGender != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(DwGender);
      }
      if (StrBirthday.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(StrBirthday);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies only values that differ from their default, so merging can set a field but never
    /// reset it. With Active 5 here and 0 in other, Active stays 5. A null other changes nothing.
    /// </summary>
    public void MergeFrom(PBF_MB_CustomUserDataInfo other) {
      if (other == null) {
        return;
      }
      if (other.NIDBunch != 0) {
        NIDBunch = other.NIDBunch;
      }
      if (other.Active != 0) {
        Active = other.Active;
      }
      if (other.ByCannonLevel != 0) {
        ByCannonLevel = other.ByCannonLevel;
      }
      if (other.NVIPLevel != 0) {
        NVIPLevel = other.NVIPLevel;
      }
      if (other.NUserLevel != 0) {
        NUserLevel = other.NUserLevel;
      }
      if (other.LlDiamondCount != 0L) {
        LlDiamondCount = other.LlDiamondCount;
      }
      // A false in other leaves a true here untouched.
      if (other.BIsFirstPurchase != false) {
        BIsFirstPurchase = other.BIsFirstPurchase;
      }
      if (other.BIsMonthCardUser != false) {
        BIsMonthCardUser = other.BIsMonthCardUser;
      }
      if (other.LlFishExp != 0L) {
        LlFishExp = other.LlFishExp;
      }
      if (other.LlExperienceUp != 0L) {
        LlExperienceUp = other.LlExperienceUp;
      }
      if (other.LlExperienceDown != 0L) {
        LlExperienceDown = other.LlExperienceDown;
      }
      if (other.IsSignIn != 0) {
        IsSignIn = other.IsSignIn;
      }
      if (other.BBindingId != false) {
        BBindingId = other.BBindingId;
      }
      if (other.MessageDetail.Length != 0) {
        // Passes through the setter, which accepts the value because other's strings are never
        // null.
        MessageDetail = other.MessageDetail;
      }
      if (other.CbRenameCard != 0) {
        CbRenameCard = other.CbRenameCard;
      }
      if (other.WFaceFrameID != 0) {
        WFaceFrameID = other.WFaceFrameID;
      }
      if (other.LlCurPayALL != 0L) {
        LlCurPayALL = other.LlCurPayALL;
      }
      if (other.NMemberOrder != 0) {
        NMemberOrder = other.NMemberOrder;
      }
      if (other.DwCurTime != 0) {
        DwCurTime = other.DwCurTime;
      }
      if (other.GiftShowCount != 0) {
        GiftShowCount = other.GiftShowCount;
      }
      if (other.StrRealName.Length != 0) {
        StrRealName = other.StrRealName;
      }
      if (other.StrPassPortID.Length != 0) {
        StrPassPortID = other.StrPassPortID;
      }
      if (other.StrCity.Length != 0) {
        StrCity = other.StrCity;
      }
      if (other.DwGender != 0) {
        DwGender = other.DwGender;
      }
      if (other.StrBirthday.Length != 0) {
        StrBirthday = other.StrBirthday;
      }
      // Combines the unknown fields of both messages; MergeFrom returns the set to keep.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input. A field that appears twice keeps its
    /// last value, and an unknown tag is kept, not dropped.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      // The default label comes first, but C# matches cases by value, so its position has no
      // effect.
      switch(tag) {
          default:
            // MergeFieldFrom reads the current field and returns the set that holds it. The result
            // is stored back because the old set may have been null.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // Each case reads the same value type that WriteTo used for that field.
            NIDBunch = input.ReadUInt32();
            break;
          }
          case 16: {
            Active = input.ReadInt32();
            break;
          }
          case 24: {
            ByCannonLevel = input.ReadUInt32();
            break;
          }
          case 32: {
            NVIPLevel = input.ReadInt32();
            break;
          }
          case 40: {
            NUserLevel = input.ReadInt32();
            break;
          }
          case 48: {
            LlDiamondCount = input.ReadInt64();
            break;
          }
          case 56: {
            BIsFirstPurchase = input.ReadBool();
            break;
          }
          case 64: {
            BIsMonthCardUser = input.ReadBool();
            break;
          }
          case 72: {
            LlFishExp = input.ReadInt64();
            break;
          }
          case 80: {
            LlExperienceUp = input.ReadInt64();
            break;
          }
          case 88: {
            LlExperienceDown = input.ReadInt64();
            break;
          }
          case 96: {
            IsSignIn = input.ReadInt32();
            break;
          }
          case 104: {
            BBindingId = input.ReadBool();
            break;
          }
          case 114: {
            // ReadString never returns null, so the setter's check always passes here.
            MessageDetail = input.ReadString();
            break;
          }
          case 120: {
            CbRenameCard = input.ReadInt32();
            break;
          }
          // The two tag bytes 128, 1 arrive from ReadTag as the single number 128.
          case 128: {
            WFaceFrameID = input.ReadInt32();
            break;
          }
          case 136: {
            LlCurPayALL = input.ReadInt64();
            break;
          }
          case 144: {
            NMemberOrder = input.ReadInt32();
            break;
          }
          case 152: {
            DwCurTime = input.ReadUInt32();
            break;
          }
          case 160: {
            GiftShowCount = input.ReadInt32();
            break;
          }
          case 170: {
            StrRealName = input.ReadString();
            break;
          }
          case 178: {
            StrPassPortID = input.ReadString();
            break;
          }
          case 186: {
            StrCity = input.ReadString();
            break;
          }
          case 192: {
            DwGender = input.ReadInt32();
            break;
          }
          // 202 = 25 << 3 | 2, the tag of the last field.
          case 202: {
            StrBirthday = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// The debugger shows an instance by its ToString output, without quotes.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class PBF_GP_ModifyPersonalInfoFail : pb::IMessage<PBF_GP_ModifyPersonalInfoFail>
  {
    private static readonly pb::MessageParser<PBF_GP_ModifyPersonalInfoFail> _parser = new pb::MessageParser<PBF_GP_ModifyPersonalInfoFail>(() => new PBF_GP_ModifyPersonalInfoFail());
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<PBF_GP_ModifyPersonalInfoFail> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 2 in the descriptor list.
      get { return global::ProtobufLogin.ProtobufLoginReflection.Descriptor.MessageTypes[2]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PBF_GP_ModifyPersonalInfoFail() {
    }

    public PBF_GP_ModifyPersonalInfoFail(PBF_GP_ModifyPersonalInfoFail other) : this() {
      strErrorDescribe_ = other.strErrorDescribe_;
      // The text is shared and the unknown-field set is cloned, as in the larger message.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public PBF_GP_ModifyPersonalInfoFail Clone() {
      return new PBF_GP_ModifyPersonalInfoFail(this);
    }

    /// <summary>Field number for the "strErrorDescribe" field.</summary>
    public const int StrErrorDescribeFieldNumber = 1;
    /// <summary>
    /// The only field is field 1, a string, with tag 10 = 1 &lt;&lt; 3 | 2.
    /// </summary>
    private string strErrorDescribe_ = "";
    public string StrErrorDescribe {
      get { return strErrorDescribe_; }
      set {
        strErrorDescribe_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PBF_GP_ModifyPersonalInfoFail);
    }

    public bool Equals(PBF_GP_ModifyPersonalInfoFail other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (StrErrorDescribe != other.StrErrorDescribe) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      // Empty text adds nothing, so an empty message hashes to 1.
      if (StrErrorDescribe.Length != 0) hash ^= StrErrorDescribe.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (StrErrorDescribe.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(StrErrorDescribe);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      // An empty message has size 0 and writes no bytes.
      if (StrErrorDescribe.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StrErrorDescribe);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    public void MergeFrom(PBF_GP_ModifyPersonalInfoFail other) {
      if (other == null) {
        return;
      }
      // An empty StrErrorDescribe in other leaves this message's text unchanged.
      if (other.StrErrorDescribe.Length != 0) {
        StrErrorDescribe = other.StrErrorDescribe;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Reading field 1 a second time replaces the earlier text.
            StrErrorDescribe = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Nine fields: the enum Type, a uint32 id, six strings and one int32, all with single-byte tags.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class PBF_GP_ModifyPersonalInfo : pb::IMessage<PBF_GP_ModifyPersonalInfo>
  {
    private static readonly pb::MessageParser<PBF_GP_ModifyPersonalInfo> _parser = new pb::MessageParser<PBF_GP_ModifyPersonalInfo>(() => new PBF_GP_ModifyPersonalInfo());
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<PBF_GP_ModifyPersonalInfo> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 3 in the descriptor list.
      get { return global::ProtobufLogin.ProtobufLoginReflection.Descriptor.MessageTypes[3]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PBF_GP_ModifyPersonalInfo() {
    }

    public PBF_GP_ModifyPersonalInfo(PBF_GP_ModifyPersonalInfo other) : this() {
      type_ = other.type_;
      dwUserID_ = other.dwUserID_;
      strPassword_ = other.strPassword_;
      strNickName_ = other.strNickName_;
      strRealName_ = other.strRealName_;
      strPassPortID_ = other.strPassPortID_;
      strCity_ = other.strCity_;
      dwGender_ = other.dwGender_;
      strBirthday_ = other.strBirthday_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public PBF_GP_ModifyPersonalInfo Clone() {
      return new PBF_GP_ModifyPersonalInfo(this);
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// Starts at StrNickName, the enum's zero value.
    /// </summary>
    private global::ProtobufLogin.ModifyPersonalType type_ = global::ProtobufLogin.ModifyPersonalType.StrNickName;
    public global::ProtobufLogin.ModifyPersonalType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "dwUserID" field.</summary>
    public const int DwUserIDFieldNumber = 2;
    /// <summary>
    /// A uint32 field with tag 16 = 2 &lt;&lt; 3.
    /// </summary>
    private uint dwUserID_;
    public uint DwUserID {
      get { return dwUserID_; }
      set {
        dwUserID_ = value;
      }
    }

    /// <summary>Field number for the "strPassword" field.</summary>
    public const int StrPasswordFieldNumber = 3;
    /// <summary>
    /// Field 3 is a string with tag 26 = 3 &lt;&lt; 3 | 2.
    /// </summary>
    private string strPassword_ = "";
    public string StrPassword {
      get { return strPassword_; }
      set {
        strPassword_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "strNickName" field.</summary>
    public const int StrNickNameFieldNumber = 4;
    private string strNickName_ = "";
    public string StrNickName {
      get { return strNickName_; }
      set {
        strNickName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "strRealName" field.</summary>
    public const int StrRealNameFieldNumber = 5;
    private string strRealName_ = "";
    public string StrRealName {
      get { return strRealName_; }
      set {
        strRealName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "strPassPortID" field.</summary>
    public const int StrPassPortIDFieldNumber = 6;
    /// <summary>
    /// Field numbers are per message: StrPassPortID is 6 here but 22 in PBF_MB_CustomUserDataInfo,
    /// so the tags differ (50 here).
    /// </summary>
    private string strPassPortID_ = "";
    public string StrPassPortID {
      get { return strPassPortID_; }
      set {
        strPassPortID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "strCity" field.</summary>
    public const int StrCityFieldNumber = 7;
    private string strCity_ = "";
    public string StrCity {
      get { return strCity_; }
      set {
        strCity_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "dwGender" field.</summary>
    public const int DwGenderFieldNumber = 8;
    private int dwGender_;
    public int DwGender {
      get { return dwGender_; }
      set {
        dwGender_ = value;
      }
    }

    /// <summary>Field number for the "strBirthday" field.</summary>
    public const int StrBirthdayFieldNumber = 9;
    private string strBirthday_ = "";
    public string StrBirthday {
      get { return strBirthday_; }
      set {
        strBirthday_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PBF_GP_ModifyPersonalInfo);
    }

    public bool Equals(PBF_GP_ModifyPersonalInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Type compares as an enum value, including values the enum does not name.
      if (Type != other.Type) return false;
      if (DwUserID != other.DwUserID) return false;
      if (StrPassword != other.StrPassword) return false;
      if (StrNickName != other.StrNickName) return false;
      if (StrRealName != other.StrRealName) return false;
      if (StrPassPortID != other.StrPassPortID) return false;
      if (StrCity != other.StrCity) return false;
      if (DwGender != other.DwGender) return false;
      if (StrBirthday != other.StrBirthday) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      // StrNickName is the default, so it leaves the hash unchanged.
      if (Type != global::ProtobufLogin.ModifyPersonalType.StrNickName) hash ^= Type.GetHashCode();
      if (DwUserID != 0) hash ^= DwUserID.GetHashCode();
      if (StrPassword.Length != 0) hash ^= StrPassword.GetHashCode();
      if (StrNickName.Length != 0) hash ^= StrNickName.GetHashCode();
      if (StrRealName.Length != 0) hash ^= StrRealName.GetHashCode();
      if (StrPassPortID.Length != 0) hash ^= StrPassPortID.GetHashCode();
      if (StrCity.Length != 0) hash ^= StrCity.GetHashCode();
      if (DwGender != 0) hash ^= DwGender.GetHashCode();
      if (StrBirthday.Length != 0) hash ^= StrBirthday.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != global::ProtobufLogin.ModifyPersonalType.StrNickName) {
        output.WriteRawTag(8);
        // An enum is written as its int value in a varint, so StrCity goes out as 2.
        output.WriteEnum((int) Type);
      }
      if (DwUserID != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(DwUserID);
      }
      if (StrPassword.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(StrPassword);
      }
      if (StrNickName.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(StrNickName);
      }
      if (StrRealName.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(StrRealName);
      }
      if (StrPassPortID.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(StrPassPortID);
      }
      if (StrCity.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(StrCity);
      }
      if (DwGender != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(DwGender);
      }
      if (StrBirthday.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(StrBirthday);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Type != global::ProtobufLogin.ModifyPersonalType.StrNickName) {
        // ComputeEnumSize is the varint size of the int value, which is one byte for every named
        // value here.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (DwUserID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DwUserID);
      }
      if (StrPassword.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StrPassword);
      }
      if (StrNickName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StrNickName);
      }
      if (StrRealName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StrRealName);
      }
      if (StrPassPortID.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StrPassPortID);
      }
      if (StrCity.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StrCity);
      }
      if (DwGender != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DwGender);
      }
      if (StrBirthday.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StrBirthday);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    public void MergeFrom(PBF_GP_ModifyPersonalInfo other) {
      if (other == null) {
        return;
      }
      // StrNickName is the default, so it cannot be merged in. With StrCity here and StrNickName
      // in other, Type stays StrCity.
      if (other.Type != global::ProtobufLogin.ModifyPersonalType.StrNickName) {
        Type = other.Type;
      }
      if (other.DwUserID != 0) {
        DwUserID = other.DwUserID;
      }
      if (other.StrPassword.Length != 0) {
        StrPassword = other.StrPassword;
      }
      if (other.StrNickName.Length != 0) {
        StrNickName = other.StrNickName;
      }
      if (other.StrRealName.Length != 0) {
        StrRealName = other.StrRealName;
      }
      if (other.StrPassPortID.Length != 0) {
        StrPassPortID = other.StrPassPortID;
      }
      if (other.StrCity.Length != 0) {
        StrCity = other.StrCity;
      }
      // Likewise, a DwGender of 0 in other never overwrites a value here.
      if (other.DwGender != 0) {
        DwGender = other.DwGender;
      }
      if (other.StrBirthday.Length != 0) {
        StrBirthday = other.StrBirthday;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The int that is read is cast to the enum even when no member has that value. A
            // number the enum lacks, such as 7, is kept as (ModifyPersonalType)7 and written back
            // unchanged.
            Type = (global::ProtobufLogin.ModifyPersonalType) input.ReadEnum();
            break;
          }
          case 16: {
            DwUserID = input.ReadUInt32();
            break;
          }
          case 26: {
            StrPassword = input.ReadString();
            break;
          }
          case 34: {
            StrNickName = input.ReadString();
            break;
          }
          case 42: {
            StrRealName = input.ReadString();
            break;
          }
          case 50: {
            StrPassPortID = input.ReadString();
            break;
          }
          case 58: {
            StrCity = input.ReadString();
            break;
          }
          case 64: {
            // Tag 64 = 8 << 3, an int32 varint.
            DwGender = input.ReadInt32();
            break;
          }
          case 74: {
            // 74 = 9 << 3 | 2, the last string field.
            StrBirthday = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Two fields: the enum Type (field 1) and the string SzChangedvalue (field 2).
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class PBF_GP_ModifyPersonalInfoSuccess : pb::IMessage<PBF_GP_ModifyPersonalInfoSuccess>
  {
    private static readonly pb::MessageParser<PBF_GP_ModifyPersonalInfoSuccess> _parser = new pb::MessageParser<PBF_GP_ModifyPersonalInfoSuccess>(() => new PBF_GP_ModifyPersonalInfoSuccess());
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<PBF_GP_ModifyPersonalInfoSuccess> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 4 in the descriptor list.
      get { return global::ProtobufLogin.ProtobufLoginReflection.Descriptor.MessageTypes[4]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PBF_GP_ModifyPersonalInfoSuccess() {
    }

    public PBF_GP_ModifyPersonalInfoSuccess(PBF_GP_ModifyPersonalInfoSuccess other) : this() {
      type_ = other.type_;
      szChangedvalue_ = other.szChangedvalue_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public PBF_GP_ModifyPersonalInfoSuccess Clone() {
      return new PBF_GP_ModifyPersonalInfoSuccess(this);
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    private global::ProtobufLogin.ModifyPersonalType type_ = global::ProtobufLogin.ModifyPersonalType.StrNickName;
    public global::ProtobufLogin.ModifyPersonalType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "szChangedvalue" field.</summary>
    public const int SzChangedvalueFieldNumber = 2;
    /// <summary>
    /// A string with tag 18 = 2 &lt;&lt; 3 | 2.
    /// </summary>
    private string szChangedvalue_ = "";
    public string SzChangedvalue {
      get { return szChangedvalue_; }
      set {
        szChangedvalue_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PBF_GP_ModifyPersonalInfoSuccess);
    }

    public bool Equals(PBF_GP_ModifyPersonalInfoSuccess other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Type != other.Type) return false;
      if (SzChangedvalue != other.SzChangedvalue) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Type != global::ProtobufLogin.ModifyPersonalType.StrNickName) hash ^= Type.GetHashCode();
      if (SzChangedvalue.Length != 0) hash ^= SzChangedvalue.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != global::ProtobufLogin.ModifyPersonalType.StrNickName) {
        output.WriteRawTag(8);
        // Uses the same enum encoding as PBF_GP_ModifyPersonalInfo: a varint of the int value,
        // left out for StrNickName.
        output.WriteEnum((int) Type);
      }
      if (SzChangedvalue.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(SzChangedvalue);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Type != global::ProtobufLogin.ModifyPersonalType.StrNickName) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (SzChangedvalue.Length != 0) {
        // A 10-byte value adds 1 tag byte + 1 length byte + 10 = 12.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SzChangedvalue);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    public void MergeFrom(PBF_GP_ModifyPersonalInfoSuccess other) {
      if (other == null) {
        return;
      }
      if (other.Type != global::ProtobufLogin.ModifyPersonalType.StrNickName) {
        Type = other.Type;
      }
      // An empty value in other leaves this message's text as it was.
      if (other.SzChangedvalue.Length != 0) {
        SzChangedvalue = other.SzChangedvalue;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // An unnamed number is kept through the cast, as in PBF_GP_ModifyPersonalInfo.
            Type = (global::ProtobufLogin.ModifyPersonalType) input.ReadEnum();
            break;
          }
          case 18: {
            // Reading field 2 a second time overrides the earlier value.
            SzChangedvalue = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
