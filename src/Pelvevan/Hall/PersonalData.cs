/*
 * Exposes the logged-in player's profile as live reads from the shared DataCenter, with each
 * property fetching its key on every access. Construction subscribes to DataCenter changes and to
 * the network reply for profile edits, and Release undoes both. A reply writes the changed field
 * back into DataCenter under the key the matching property reads, and DataCenter changes are
 * rebroadcast through EventDispatch. GetPBFModifyPersonalInfo packs the current values into an
 * outgoing edit request.
 */
using UnityEngine;
using ProtobufLogin;
using PrireLor.Net;
using Pelvevan.Main;
using Pelvevan.Hall.EventDispatchSync;

namespace Pelvevan.Hall
{
    public class PersonalData
    {
        private NetMgr netMgr;


        /// <summary>
        /// GuildID, arrcUnderWrite and RoomCard are plain fields: they are not stored in
        /// DataCenter, and changing them dispatches no event.
        /// </summary>
        public int GuildID;
        public string arrcUnderWrite;
        //自己当前房卡
        public long RoomCard = 0;

        public PersonalData(NetMgr netMgr)
        {
            this.netMgr = netMgr;
            if(FenraTra.Instance != null)
            {
                // Each data-center change is passed on through EventDispatch under the same key
                // string, so screens subscribe by key. If FenraTra is absent, no subscription is
                // made.
                FenraTra.Instance.DataCenter.OnChange += DataCenter_OnChange;
            }
            RegisterReceiver();
        }



        /// <summary>
        /// Removes both registrations made in the constructor; the owner calls it when it drops
        /// this object, since they keep it reachable.
        /// </summary>
        public void Release()
        {
            if(FenraTra.Instance != null)
            {
                FenraTra.Instance.DataCenter.OnChange -= DataCenter_OnChange;
            }
            UnRegisterReceiver();
        }

        /// <summary>
        /// These getters need FenraTra.Instance, unlike SetKeyValue, and return whatever DataCenter
        /// holds at the moment of the call.
        /// </summary>
        public string Accounts {
            get
            {
                return FenraTra.Instance.DataCenter.Get<string>("StrAccounts");
            }
        }

        public string Password {
            get
            {
                return FenraTra.Instance.DataCenter.Get<string>("StrPassword");
            }
        }


        /// <summary>
        /// The DataCenter key differs from the property name here, and also for HeadUrl and IDCard;
        /// ModifyPersonalCallBack writes these same keys.
        /// </summary>
        public string NickName {
            get
            {
                return FenraTra.Instance.DataCenter.Get<string>("UserName");
            }
        }

        public string HeadUrl {
            get
            {
                return FenraTra.Instance.DataCenter.Get<string>("HeadImageUrl");
            }
        }

        public string IDCard {
            get
            {
                return FenraTra.Instance.DataCenter.Get<string>("StrPassPortID");
            }
        }

        public string RealName {
            get
            {
                return FenraTra.Instance.DataCenter.Get<string>("StrRealName");
            }
        }

        public int Gender {
            get
            {
                return FenraTra.Instance.DataCenter.Get<int>("DwGender");
            }
        }

        public string BirthDay {
            get
            {
                return FenraTra.Instance.DataCenter.Get<string>("StrBirthday");

            }
        }

        public string City {
            get
            {
                return FenraTra.Instance.DataCenter.Get<string>("StrCity");
            }
        }

        public uint UserID
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<uint>("UserID");
            }
        }

        public uint GameID
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<uint>("GameID");
            }
        }
        public long Score
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<long>("nScore");
            }
        }

        public long UserEPScore
        {
            get
            {
                return FenraTra.Instance.DataCenter.Get<long>("lUserEPScore");
            }
        }
        private void DataCenter_OnChange(string key, object value, DataCenter.ChangeType type)
        {
            // The type argument is object for every key, whatever the type of the value.
            EventDispatch.Dispatch<object>(key, value);
        }

        /// <summary>
        /// Does nothing when FenraTra is absent.
        /// </summary>
        public void SetKeyValue(string key, object  value)
        {
            if (FenraTra.Instance!=null)
            {
                FenraTra.Instance.DataCenter.Set(key, value);
            }
        }

        public PBPacket<PBF_GP_ModifyPersonalInfo> GetPBFModifyPersonalInfo()
        {
            PBPacket<PBF_GP_ModifyPersonalInfo> p = new PBPacket<PBF_GP_ModifyPersonalInfo>();

            // UserID is copied as is, string fields get "" in place of null because generated
            // protobuf string setters reject null, and Gender is not sent.
            p.Value.DwUserID = UserID;
            p.Value.StrNickName = NickName ?? "";
            p.Value.StrBirthday = BirthDay ?? "";
            p.Value.StrCity = City ?? "";
            p.Value.StrPassPortID = IDCard ?? "";
            p.Value.StrPassword = Password ?? "";
            p.Value.StrRealName = RealName ?? "";
            return p;
        }




        public void RegisterReceiver()
        {
            // Called by the constructor; UnRegisterReceiver passes the same four arguments to
            // remove it.
            netMgr.RegisterRequest(Login.NetMessagesPBF.C_MDM_MB_LOBBY, Login.NetMessagesPBF.C_SUB_MB_LOBBY_ModifyPersonal, enSocketType.Login, ModifyPersonalCallBack);
        }


        public void UnRegisterReceiver()
        {
            netMgr.UnRegisterRequest(Login.NetMessagesPBF.C_MDM_MB_LOBBY, Login.NetMessagesPBF.C_SUB_MB_LOBBY_ModifyPersonal, enSocketType.Login, ModifyPersonalCallBack);
        }


        /// <summary>
        /// Runs on a reply from the login socket; data must be a serialized
        /// PBF_GP_ModifyPersonalInfoSuccess, or ParseFrom throws.
        /// </summary>
        void ModifyPersonalCallBack(byte[] data)
        {
            PBF_GP_ModifyPersonalInfoSuccess result = PBF_GP_ModifyPersonalInfoSuccess.Parser.ParseFrom(data);
            // Each handled case writes the new value under the key its property reads, so a
            // nickname change makes NickName return SzChangedvalue; any other type falls to
            // default and changes nothing.
            switch (result.Type)
            {
                case ModifyPersonalType.StrNickName:
                    {
                        // If DataCenter raises OnChange for this Set, DataCenter_OnChange then
                        // dispatches the value under "UserName".
                        SetKeyValue("UserName", result.SzChangedvalue);
                    }
                    break;
                case ModifyPersonalType.StrPassPortId:
                    {
                        SetKeyValue("StrPassPortID", result.SzChangedvalue);
                    }
                    break;
                case ModifyPersonalType.StrCity:
                    {
                        SetKeyValue("StrCity", result.SzChangedvalue);
                    }
                    break;
                case ModifyPersonalType.DwGender:
                    {
                        // Parsed to int because Gender reads this key as int; a non-numeric value
                        // makes int.Parse throw, and nothing is stored.
                        SetKeyValue("DwGender", int.Parse(result.SzChangedvalue));
                    }
                    break;
                case ModifyPersonalType.StrBirthday:
                    {
                        SetKeyValue("StrBirthday", result.SzChangedvalue);
                    }
                    break;
                    

                default:
                    break;
            }

        }
    }
}
