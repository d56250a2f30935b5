/*
 * Defines a protobuf visitor-logon message and the reflection holder that describes it, on the
 * Google.Protobuf runtime. The static reflection class builds a FileDescriptor once from embedded
 * serialized descriptor bytes, and the message's Descriptor property looks itself up in it by
 * index, so the order of type registration there must match those indexes. Outgoing data passes
 * through CalculateSize and WriteTo, and both skip any field that holds its default value.
 * Incoming bytes arrive through Parser or MergeFrom(CodedInputStream), which dispatch on each wire
 * tag and keep unrecognized ones in _unknownFields so they survive a read-and-write round trip.
 * Equality, hashing and copying all cover the same nine fields plus that unknown-field set.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ProtobufLogin {

  /// <summary>Holder for reflection information generated from protobufLogin.proto</summary>
  public static class ProtobufLoginReflection {
    #region Descriptor
    /// <summary>File descriptor for protobufLogin.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Static constructor, so the runtime runs it once before the first use of Descriptor; every
    /// message Descriptor lookup depends on it having finished.
    /// </summary>
    static ProtobufLoginReflection() {
      // Base64 text holding the serialized descriptor bytes; any change to it must keep field
      // numbers and types in step with the tags hard-coded in WriteTo and MergeFrom.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChNwcm90b2J1ZkxvZ2luLnByb3RvEg1wcm90b2J1ZkxvZ2luIswBChJQQkZf",
            "TUJfTG9nb25WaXN0b3ISEQoJd01vZHVsZUlEGAEgASgNEhYKDmR3UGxhemFW",
            "ZXJzaW9uGAIgASgNEhMKC25WZXJzaW9uUmVzGAMgASgNEhQKDGNiRGV2aWNl",
            "VHlwZRgEIAEoDRIPCgdBY2NvdW50GAUgASgJEhIKCkNsaWVudEFkZHIYBiAB",
            "KA0SEQoJTWFjaGluZUlEGAcgASgJEhEKCUlEQ2hhbm5lbBgIIAEoBRIVCg1u",
            "VHlwZVRlbGVjb20yGAkgASgFIq8EChlQQkZfTUJfQ3VzdG9tVXNlckRhdGFJ",
            "bmZvEhAKCG5JREJ1bmNoGAEgASgNEg8KB2FjdGl2ZV8YAiABKAUSFQoNYnlD",
            "YW5ub25MZXZlbBgDIAEoDRIRCgluVklQTGV2ZWwYBCABKAUSEgoKblVzZXJM",
            "ZXZlbBgFIAEoBRIWCg5sbERpYW1vbmRDb3VudBgGIAEoAxIYChBiSXNGaXJz",
            "dFB1cmNoYXNlGAcgASgIEhgKEGJJc01vbnRoQ2FyZFVzZXIYCCABKAgSEQoJ",
            "bGxGaXNoRXhwGAkgASgDEhYKDmxsRXhwZXJpZW5jZVVwGAogASgDEhgKEGxs",
            "RXhwZXJpZW5jZURvd24YCyABKAMSEAoISXNTaWduSW4YDCABKAUSEgoKYkJp",
            "bmRpbmdJZBgNIAEoCBIVCg1NZXNzYWdlRGV0YWlsGA4gASgJEhQKDGNiUmVu",
            "YW1lQ2FyZBgPIAEoBRIUCgx3RmFjZUZyYW1lSUQYECABKAUSEwoLbGxDdXJQ",
            "YXlBTEwYESABKAMSFAoMbk1lbWJlck9yZGVyGBIgASgFEhEKCWR3Q3VyVGlt",
            "ZRgTIAEoDRIVCg1HaWZ0U2hvd0NvdW50GBQgASgFEhMKC3N0clJlYWxOYW1l",
            "GBUgASgJEhUKDXN0clBhc3NQb3J0SUQYFiABKAkSDwoHc3RyQ2l0eRgXIAEo",
            "CRIQCghkd0dlbmRlchgYIAEoBRITCgtzdHJCaXJ0aGRheRgZIAEoCSI5Ch1Q",
            "QkZfR1BfTW9kaWZ5UGVyc29uYWxJbmZvRmFpbBIYChBzdHJFcnJvckRlc2Ny",
            "aWJlGAEgASgJIuwBChlQQkZfR1BfTW9kaWZ5UGVyc29uYWxJbmZvEi8KBHR5",
            "cGUYASABKA4yIS5wcm90b2J1ZkxvZ2luLk1vZGlmeVBlcnNvbmFsVHlwZRIQ",
            "Cghkd1VzZXJJRBgCIAEoDRITCgtzdHJQYXNzd29yZBgDIAEoCRITCgtzdHJO",
            "aWNrTmFtZRgEIAEoCRITCgtzdHJSZWFsTmFtZRgFIAEoCRIVCg1zdHJQYXNz",
            "UG9ydElEGAYgASgJEg8KB3N0ckNpdHkYByABKAkSEAoIZHdHZW5kZXIYCCAB",
            "KAUSEwoLc3RyQmlydGhkYXkYCSABKAkiawogUEJGX0dQX01vZGlmeVBlcnNv",
            "bmFsSW5mb1N1Y2Nlc3MSLwoEdHlwZRgBIAEoDjIhLnByb3RvYnVmTG9naW4u",
            "TW9kaWZ5UGVyc29uYWxUeXBlEhYKDnN6Q2hhbmdlZHZhbHVlGAIgASgJKmQK",
            "Ek1vZGlmeVBlcnNvbmFsVHlwZRIPCgtzdHJOaWNrTmFtZRAAEhEKDXN0clBh",
            "c3NQb3J0SUQQARILCgdzdHJDaXR5EAISDAoIZHdHZW5kZXIQAxIPCgtzdHJC",
            "aXJ0aGRheRAEYgZwcm90bzM="));
      // Builds the descriptor with an empty dependency list and binds the CLR types: one enum and
      // five message types, each with its parser and its property names in field order. An entry's
      // position sets its index in MessageTypes, so PBF_MB_LogonVistor being first is what makes
      // MessageTypes[0] resolve to it.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::ProtobufLogin.ModifyPersonalType), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::ProtobufLogin.PBF_MB_LogonVistor), global::ProtobufLogin.PBF_MB_LogonVistor.Parser, new[]{ "WModuleID", "DwPlazaVersion", "NVersionRes", "CbDeviceType", "Account", "ClientAddr", "MachineID", "IDChannel", "NTypeTelecom2" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ProtobufLogin.PBF_MB_CustomUserDataInfo), global::ProtobufLogin.PBF_MB_CustomUserDataInfo.Parser, new[]{ "NIDBunch", "Active", "ByCannonLevel", "NVIPLevel", "NUserLevel", "LlDiamondCount", "BIsFirstPurchase", "BIsMonthCardUser", "LlFishExp", "LlExperienceUp", "LlExperienceDown", "IsSignIn", "BBindingId", "MessageDetail", "CbRenameCard", "WFaceFrameID", "LlCurPayALL", "NMemberOrder", "DwCurTime", "GiftShowCount", "StrRealName", "StrPassPortID", "StrCity", "DwGender", "StrBirthday" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ProtobufLogin.PBF_GP_ModifyPersonalInfoFail), global::ProtobufLogin.PBF_GP_ModifyPersonalInfoFail.Parser, new[]{ "StrErrorDescribe" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ProtobufLogin.PBF_GP_ModifyPersonalInfo), global::ProtobufLogin.PBF_GP_ModifyPersonalInfo.Parser, new[]{ "Type", "DwUserID", "StrPassword", "StrNickName", "StrRealName", "StrPassPortID", "StrCity", "DwGender", "StrBirthday" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ProtobufLogin.PBF_GP_ModifyPersonalInfoSuccess), global::ProtobufLogin.PBF_GP_ModifyPersonalInfoSuccess.Parser, new[]{ "Type", "SzChangedvalue" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  ///游客登录
  /// </summary>
  public sealed class PBF_MB_LogonVistor : pb::IMessage<PBF_MB_LogonVistor> {
    /// <summary>
    /// Holds wire fields whose tag this type does not recognize. It stays null until one is read,
    /// which is why every use below checks for null or passes it to a helper that accepts null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    public static pb::MessageParser<PBF_MB_LogonVistor> Parser { get { return _parser; } }
    /// <summary>
    /// The parser builds each result by creating an empty instance with this factory and merging
    /// the input bytes into it.
    /// </summary>
    private static readonly pb::MessageParser<PBF_MB_LogonVistor> _parser = new pb::MessageParser<PBF_MB_LogonVistor>(() => new PBF_MB_LogonVistor());

    public static pbr::MessageDescriptor Descriptor {
      // Index 0 relies on this message being registered first in the reflection class.
      get { return global::ProtobufLogin.ProtobufLoginReflection.Descriptor.MessageTypes[0]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PBF_MB_LogonVistor() {
    }

    /// <summary>
    /// Copy constructor used by Clone. Value fields and immutable strings can be assigned directly,
    /// while the unknown-field set goes through UnknownFieldSet.Clone instead of sharing the
    /// reference.
    /// </summary>
    public PBF_MB_LogonVistor(PBF_MB_LogonVistor other) : this() {
      wModuleID_ = other.wModuleID_;
      dwPlazaVersion_ = other.dwPlazaVersion_;
      nVersionRes_ = other.nVersionRes_;
      cbDeviceType_ = other.cbDeviceType_;
      account_ = other.account_;
      clientAddr_ = other.clientAddr_;
      machineID_ = other.machineID_;
      iDChannel_ = other.iDChannel_;
      nTypeTelecom2_ = other.nTypeTelecom2_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public PBF_MB_LogonVistor Clone() {
      return new PBF_MB_LogonVistor(this);
    }

    /// <summary>Field number for the "wModuleID" field.</summary>
    public const int WModuleIDFieldNumber = 1;
    /// <summary>
    /// Fields 1 to 4 and 6 are unsigned varints; zero is their default and is never put on the
    /// wire.
    /// </summary>
    private uint wModuleID_;
    public uint WModuleID {
      get { return wModuleID_; }
      set {
        wModuleID_ = value;
      }
    }

    /// <summary>Field number for the "dwPlazaVersion" field.</summary>
    public const int DwPlazaVersionFieldNumber = 2;
    private uint dwPlazaVersion_;
    public uint DwPlazaVersion {
      get { return dwPlazaVersion_; }
      set {
        dwPlazaVersion_ = value;
      }
    }

    /// <summary>Field number for the "nVersionRes" field.</summary>
    public const int NVersionResFieldNumber = 3;
    private uint nVersionRes_;
    public uint NVersionRes {
      get { return nVersionRes_; }
      set {
        nVersionRes_ = value;
      }
    }

    /// <summary>Field number for the "cbDeviceType" field.</summary>
    public const int CbDeviceTypeFieldNumber = 4;
    private uint cbDeviceType_;
    public uint CbDeviceType {
      get { return cbDeviceType_; }
      set {
        cbDeviceType_ = value;
      }
    }

    /// <summary>Field number for the "Account" field.</summary>
    public const int AccountFieldNumber = 5;
    /// <summary>
    /// Strings default to empty rather than null, and the setter rejects null through CheckNotNull,
    /// which throws ArgumentNullException. That is why Account.Length can be read without a null
    /// check everywhere below.
    /// </summary>
    private string account_ = "";
    public string Account {
      get { return account_; }
      set {
        account_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ClientAddr" field.</summary>
    public const int ClientAddrFieldNumber = 6;
    private uint clientAddr_;
    public uint ClientAddr {
      get { return clientAddr_; }
      set {
        clientAddr_ = value;
      }
    }

    /// <summary>Field number for the "MachineID" field.</summary>
    public const int MachineIDFieldNumber = 7;
    private string machineID_ = "";
    public string MachineID {
      get { return machineID_; }
      set {
        machineID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IDChannel" field.</summary>
    public const int IDChannelFieldNumber = 8;
    /// <summary>
    /// Signed int32 field: under protobuf's int32 encoding a negative value takes 10 bytes on the
    /// wire, whereas small positive values take 1 or 2.
    /// </summary>
    private int iDChannel_;
    public int IDChannel {
      get { return iDChannel_; }
      set {
        iDChannel_ = value;
      }
    }

    /// <summary>Field number for the "nTypeTelecom2" field.</summary>
    public const int NTypeTelecom2FieldNumber = 9;
    private int nTypeTelecom2_;
    public int NTypeTelecom2 {
      get { return nTypeTelecom2_; }
      set {
        nTypeTelecom2_ = value;
      }
    }

    /// <summary>
    /// A null argument or an object of another type becomes null through the 'as' cast, so the
    /// typed overload returns false.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as PBF_MB_LogonVistor);
    }

    /// <summary>
    /// Compares all nine fields and then the unknown-field sets. Two messages that differ only in
    /// unrecognized wire data are therefore not equal.
    /// </summary>
    public bool Equals(PBF_MB_LogonVistor other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (WModuleID != other.WModuleID) return false;
      if (DwPlazaVersion != other.DwPlazaVersion) return false;
      if (NVersionRes != other.NVersionRes) return false;
      if (CbDeviceType != other.CbDeviceType) return false;
      if (Account != other.Account) return false;
      if (ClientAddr != other.ClientAddr) return false;
      if (MachineID != other.MachineID) return false;
      if (IDChannel != other.IDChannel) return false;
      if (NTypeTelecom2 != other.NTypeTelecom2) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// XORs the hashes of non-default fields into a seed of 1. For example, a message with only
    /// WModuleID = 5 set hashes to 1 ^ 5.GetHashCode(), and an empty message hashes to 1. This
    /// stays consistent with Equals because equal messages have the same set of non-default fields.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (WModuleID != 0) hash ^= WModuleID.GetHashCode();
      if (DwPlazaVersion != 0) hash ^= DwPlazaVersion.GetHashCode();
      if (NVersionRes != 0) hash ^= NVersionRes.GetHashCode();
      if (CbDeviceType != 0) hash ^= CbDeviceType.GetHashCode();
      if (Account.Length != 0) hash ^= Account.GetHashCode();
      if (ClientAddr != 0) hash ^= ClientAddr.GetHashCode();
      if (MachineID.Length != 0) hash ^= MachineID.GetHashCode();
      if (IDChannel != 0) hash ^= IDChannel.GetHashCode();
      if (NTypeTelecom2 != 0) hash ^= NTypeTelecom2.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each tag is the field number times 8 plus the wire type. For example, 42 = 5×8+2 marks the
    /// length-prefixed Account string, and 72 = 9×8+0 marks the varint NTypeTelecom2. Fields are
    /// written in ascending number order.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (WModuleID != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(WModuleID);
      }
      if (DwPlazaVersion != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(DwPlazaVersion);
      }
      if (NVersionRes != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(NVersionRes);
      }
      if (CbDeviceType != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(CbDeviceType);
      }
      if (Account.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Account);
      }
      if (ClientAddr != 0) {
        output.WriteRawTag(48);
        output.WriteUInt32(ClientAddr);
      }
      if (MachineID.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(MachineID);
      }
      if (IDChannel != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(IDChannel);
      }
      if (NTypeTelecom2 != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(NTypeTelecom2);
      }
      // Unrecognized fields read earlier are appended after the known ones, so they are passed
      // through unchanged.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must mirror WriteTo exactly, since the runtime uses this result to size buffers. The "1 +"
    /// is the tag byte, which is one byte because every field number here is below 16. Example:
    /// WModuleID = 300 adds 1 + 2 = 3 bytes, as 300 needs 9 bits and so two varint bytes.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (WModuleID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(WModuleID);
      }
      if (DwPlazaVersion != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DwPlazaVersion);
      }
      if (NVersionRes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(NVersionRes);
      }
      if (CbDeviceType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(CbDeviceType);
      }
      if (Account.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Account);
      }
      if (ClientAddr != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ClientAddr);
      }
      if (MachineID.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MachineID);
      }
      if (IDChannel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IDChannel);
      }
      if (NTypeTelecom2 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NTypeTelecom2);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies only the fields that are non-default in other. A merge therefore cannot reset a field
    /// to zero or empty: if this.WModuleID is 5 and other.WModuleID is 0, it stays 5. A null
    /// argument leaves this message unchanged.
    /// </summary>
    public void MergeFrom(PBF_MB_LogonVistor other) {
      if (other == null) {
        return;
      }
      if (other.WModuleID != 0) {
        WModuleID = other.WModuleID;
      }
      if (other.DwPlazaVersion != 0) {
        DwPlazaVersion = other.DwPlazaVersion;
      }
      if (other.NVersionRes != 0) {
        NVersionRes = other.NVersionRes;
      }
      if (other.CbDeviceType != 0) {
        CbDeviceType = other.CbDeviceType;
      }
      if (other.Account.Length != 0) {
        Account = other.Account;
      }
      if (other.ClientAddr != 0) {
        ClientAddr = other.ClientAddr;
      }
      if (other.MachineID.Length != 0) {
        MachineID = other.MachineID;
      }
      if (other.IDChannel != 0) {
        IDChannel = other.IDChannel;
      }
      if (other.NTypeTelecom2 != 0) {
        NTypeTelecom2 = other.NTypeTelecom2;
      }
      // Combines both unknown-field sets; the helper handles either side being null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input is exhausted, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag without a case lands here, including a known field number sent with an
            // unexpected wire type. For example, field 1 arriving as tag 10 (1×8+2) is stored as
            // unknown instead of filling WModuleID.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // If a field appears more than once in the input, each read overwrites the previous
            // value, so the last occurrence wins.
            WModuleID = input.ReadUInt32();
            break;
          }
          case 16: {
            DwPlazaVersion = input.ReadUInt32();
            break;
          }
          case 24: {
            NVersionRes = input.ReadUInt32();
            break;
          }
          case 32: {
            CbDeviceType = input.ReadUInt32();
            break;
          }
          case 42: {
            // ReadString decodes a length-prefixed UTF-8 string, matching WriteString in WriteTo.
            Account = input.ReadString();
            break;
          }
          case 48: {
            ClientAddr = input.ReadUInt32();
            break;
          }
          case 58: {
            MachineID = input.ReadString();
            break;
          }
          case 64: {
            IDChannel = input.ReadInt32();
            break;
          }
          case 72: {
            NTypeTelecom2 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
