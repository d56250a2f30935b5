/*
 * Serializes packets by reflection: ToData and FromData walk the public fields in GetFields order,
 * writing primitives low byte first, reading them with BitConverter, copying byte arrays in bulk
 * and handling other arrays element by element. A field that is a VPacketBase subclass is handled
 * by that packet itself in the same buffer, starting at the parent's current position, and the
 * parent then advances by the child's byte count. Offset counts bytes from start and is zeroed by
 * Reset at the top of each pass. Reading takes types and lengths from the fields' current values,
 * so each field must be non-null and arrays must already be sized.
 */
using System;
using System.Reflection;

namespace PrireLor.Net
{
    public partial class VPacketBase: Packet
    {
        #region 序列化

        /// <summary>
        /// The buffer this pass reads or writes; a nested packet is given its parent's buffer, so
        /// both work in one array.
        /// </summary>
        private byte[] arrcData;
        /// <summary>
        /// Bits that decide which Mask methods touch their field; Reset sets it to 0, so bits must
        /// be set after Reset for masked fields to be read or written.
        /// </summary>
        protected uint nMask;
		private long nSize;
		/// <summary>
		/// Absolute index in arrcData where this packet's bytes begin: 0 for a top-level packet,
		/// set by the parent for a nested one, and left unchanged by Reset.
		/// </summary>
		private long start;


		public VPacketBase()
		{
			Reset(null, 0);
		}
        private long _offset ;
        public long Offset {
            get => _offset;
            protected set => _offset = value;
        }
		/// <summary>
		/// Returns the current absolute index and then moves Offset by one, so each writer advances
		/// one byte per store: with start 10 and Offset 3 it returns 13 and leaves Offset at 4.
		/// </summary>
		private Int64 AOffset {
            get{
                var off = Offset + start;
                Offset++;
				return off;
            }
        }
		/// <summary>
		/// Same index without moving; readers use it and then add the value's size to Offset
		/// themselves.
		/// </summary>
		private Int64 GOffset {
            get {
				var off = Offset + start;
				return off;
            }
		}
		
		public void Reset(byte[] _arrcData = null, Int64 _nSize = 0)
		{
			this.arrcData = _arrcData;
			// Clears the mask and Offset together; start keeps whatever value a parent set.
			nMask = 0;
            Offset = 0; //可能有多层_nSize偏移，留意处理
			this.nSize = _nSize;
		}

		/// <summary>
		/// Four bytes, lowest first: 0x01020304 is stored as 04 03 02 01.
		/// </summary>
		protected void DataPacket(Int32 d){
            arrcData[AOffset] = (byte)(d & 0xff);
            arrcData[AOffset] = (byte)((d >> 8) & 0xff);
            arrcData[AOffset] = (byte)((d >> 16) & 0xff);
            arrcData[AOffset] = (byte)((d >> 24) & 0xff);
        }
        protected void DataPacket(Byte d){
            arrcData[AOffset] = d;
        }
        protected void DataPacket(Boolean d){
            // One byte; on reading, any nonzero byte counts as true.
            arrcData[AOffset] = d? (byte)1 : (byte)0;
        }
        /// <summary>
        /// A char goes out as the two bytes of its UTF-16 code unit, low byte first.
        /// </summary>
        protected void DataPacket(Char d){
            arrcData[AOffset] = (byte) ((d >> 0) & 0xff);
            arrcData[AOffset] = (byte) ((d >> 8) & 0xff);
        }

        protected void DataPacket(Int16 d) {
            arrcData[AOffset] = (byte) ((d >> 0) & 0xff);
            arrcData[AOffset] = (byte) ((d >> 8) & 0xff);
        }

        protected void DataPacket(UInt16 d) {
            arrcData[AOffset] = (byte) ((d >> 0) & 0xff);
            arrcData[AOffset] = (byte) ((d >> 8) & 0xff);
        }

        protected void DataPacket(UInt32 d) {
            arrcData[AOffset] = (byte) ((d>> 0) & 0xff);
            arrcData[AOffset] = (byte) ((d >> 8) & 0xff);
            arrcData[AOffset] = (byte) ((d >> 16) & 0xff);
            arrcData[AOffset] = (byte) ((d >> 24) & 0xff);
        }

        /// <summary>
        /// Floats go out as their 32-bit pattern through the Int32 writer and come back through
        /// BitConverter.ToSingle.
        /// </summary>
        protected void DataPacket(Single d) {
            DataPacket(BitConverter.SingleToInt32Bits(d));
        }

        /// <summary>
        /// Doubles likewise go out as their 64-bit pattern through the Int64 writer.
        /// </summary>
        protected void DataPacket(Double d) {
            DataPacket(BitConverter.DoubleToInt64Bits(d));
        }

        protected void DataPacket(Int64 d) {
            arrcData[AOffset] = (byte) ((d >> 0) & 0xffL);
            arrcData[AOffset] = (byte) ((d >> 8) & 0xffL);
            arrcData[AOffset] = (byte) ((d >> 16) & 0xffL);
            arrcData[AOffset] = (byte) ((d >> 24) & 0xffL);
            arrcData[AOffset] = (byte) ((d >> 32) & 0xffL);
            arrcData[AOffset] = (byte) ((d >> 40) & 0xffL);
            arrcData[AOffset] = (byte) ((d >> 48) & 0xffL);
            arrcData[AOffset] = (byte) ((d >> 56) & 0xffL);
        }

        protected void DataPacket(UInt64 d) {
            arrcData[AOffset] = (byte) ((d >> 0) & 0xffUL);
            arrcData[AOffset] = (byte) ((d >> 8) & 0xffUL);
            arrcData[AOffset] = (byte) ((d >> 16) & 0xffUL);
            arrcData[AOffset] = (byte) ((d >> 24) & 0xffUL);
            arrcData[AOffset] = (byte) ((d >> 32) & 0xffUL);
            arrcData[AOffset] = (byte) ((d >> 40) & 0xffUL);
            arrcData[AOffset] = (byte) ((d >> 48) & 0xffUL);
            arrcData[AOffset] = (byte) ((d >> 56) & 0xffUL);
        }

        /// <summary>
        /// 序列化
        /// 如果是浮点型，需要显示转换
        /// </summary>
        /// <param name="t"></param>
        /// <param name="d"></param>
        private void DataPacket(TypeCode t, object d)
        {
            // Dispatches on the given type code and casts d to match, so d must box a value of
            // that type. Types with no writer only log and write nothing, leaving Offset where it
            // was, so every later field lands earlier than a reader expects.
            switch (t) 
            {
                case TypeCode.Boolean:
                    DataPacket((Boolean)d);
                    break;
                case TypeCode.Byte:
                    DataPacket((Byte)d);
                    break;
                case TypeCode.Char:
                    DataPacket((Char)d);
                    break;
                case TypeCode.DateTime:
                    XDebug.LogError("DataPacket no type: DateTime", LogType.NetworkManager);
                    break;
                case TypeCode.DBNull:
                    XDebug.LogError("DataPacket no type: DBNull", LogType.NetworkManager);
                    break;
                case TypeCode.Decimal:
                    XDebug.LogError("DataPacket no type: Decimal", LogType.NetworkManager);
                    break;
                case TypeCode.Double:
                    DataPacket((Double)d);
                    break;
                case TypeCode.Empty:
                    XDebug.LogError("DataPacket no type: Empty", LogType.NetworkManager);
                    break;
                case TypeCode.Int16:
                    DataPacket((Int16)d);
                    break;
                case TypeCode.Int32:
                    DataPacket((Int32)d);
                    break;
                case TypeCode.Int64:
                    DataPacket((Int64)d);
                    break;
                case TypeCode.Object:
                    // IsSubclassOf is false for VPacketBase itself, so only derived packet types
                    // are written; any other object only logs.
                    Type type = d.GetType();
                    // A nested packet writes itself into the same buffer from the current
                    // position, and its byte count is then added to Offset. If it fails it returns
                    // -1, nothing is added, and the error is only logged.
                    if (type.IsSubclassOf(typeof(VPacketBase))){
                        var si = d as VPacketBase;
                        Int64 tmp = 0;
                        // This works because the child's ToData calls Reset, which zeroes the
                        // child's Offset but keeps start, so the child writes from the parent's
                        // current absolute position.
                        si.start = this.GOffset;
                        if (si.ToData(arrcData, out tmp) < 0){
                            XDebug.LogError("DataPacket Error", LogType.NetworkManager);
                        }
                        Offset += tmp ;
                    }
                    else{ 
                        XDebug.LogError("DataPacket no type: Object", LogType.NetworkManager);
                    }
                    break;
                case TypeCode.SByte:
                    XDebug.LogError("DataPacket no type: SByte", LogType.NetworkManager);
                    break;
                case TypeCode.Single:
                    DataPacket((Single)d);
                    break;
                case TypeCode.String:
                    XDebug.LogError("DataPacket no type: String", LogType.NetworkManager);
                    break;
                case TypeCode.UInt16:
                    DataPacket((UInt16)d);
                    break;
                case TypeCode.UInt32:
                    DataPacket((UInt32)d);
                    break;
                case TypeCode.UInt64:
                    DataPacket((UInt64)d);
                    break;
            }
        }
		
		/// <summary>
		/// Chooses the writer from the runtime type of d; a null d throws at GetType.
		/// </summary>
		protected void DataPacket(object d) {
            DataPacket(System.Type.GetTypeCode( d.GetType()),d);
        }

        protected void DataPacketed(ref Int32 d) {
            // Readers use BitConverter, which follows the host byte order, so they match the
            // low-first writers on little-endian hosts; they are limited only by the array bounds,
            // not by nSize.
            d = System.BitConverter.ToInt32(arrcData, (int)GOffset);
            Offset += 4;
        }
        protected void DataPacketed(ref Byte d){
			d = arrcData[GOffset];
			Offset += 1;
		}
        protected void DataPacketed(ref Boolean d){
			d = System.BitConverter.ToBoolean(arrcData, (int)GOffset);
			Offset += 1;
		}
        protected void DataPacketed(ref  Char  d){
			d = BitConverter.ToChar(arrcData, (int)GOffset);
			Offset += 2;
		}

		protected void DataPacketed(ref Int16 d) {
			d = BitConverter.ToInt16(arrcData, (int)GOffset);
			Offset += 2;
		}

		protected void DataPacketed(ref UInt16 d) {
			d = BitConverter.ToUInt16(arrcData, (int)GOffset);
			Offset += 2;
		}

		protected void DataPacketed(ref UInt32 d) {
			d = BitConverter.ToUInt32(arrcData, (int)GOffset);
			Offset += 4;
		}

		protected void DataPacketed(ref Int64 d) {
			d = BitConverter.ToInt64(arrcData, (int)GOffset);
			Offset += 8;
		}

		protected void DataPacketed(ref UInt64 d) {
			d = BitConverter.ToUInt64(arrcData, (int)GOffset);
			Offset += 8;
		}

		protected void DataPacketed(ref float d) {
			d = BitConverter.ToSingle(arrcData, (int)GOffset);
			Offset += 4;
		}

		protected void DataPacketed(ref double d) {
			d = BitConverter.ToDouble(arrcData, (int)GOffset);
			Offset += 8;
		}

		/// <summary>
		/// 解析
		/// d为空才实例化
		/// </summary>
		/// <param name="type"></param>
		/// <param name="d"></param>
		private void DataPacketed(Type type, ref object d)
		{
			// Mirrors the writer switch: supported types read a fresh value into d and advance
			// Offset, while the rest log, read nothing and leave d as it was.
			TypeCode typeCode = Type.GetTypeCode (type);
			switch (typeCode) 
			{
			case TypeCode.Boolean:
					{
						bool data = false;
						DataPacketed (ref data);
						d = data;
					}
				break;
			case TypeCode.Byte:
					{
						byte data = 0;
						DataPacketed (ref data);
						d = data;
					}
				break;
			case TypeCode.Char:
					{
						Char data = '0';
						DataPacketed (ref data);
						d = data;
					}
				break;
			case TypeCode.DateTime:
				XDebug.LogError ("DataPacketed no type: DateTime", LogType.NetworkManager);
				break;
			case TypeCode.DBNull:
				XDebug.LogError ("DataPacketed no type: DBNull", LogType.NetworkManager);
				break;
			case TypeCode.Decimal:
				XDebug.LogError ("DataPacketed no type: Decimal", LogType.NetworkManager);
				break;
			case TypeCode.Double:
					{
						double data = 0;
						DataPacketed (ref data);
						d = data;
					}
				break;
			case TypeCode.Empty:
				XDebug.LogError ("DataPacketed no type: Empty", LogType.NetworkManager);
				break;
			case TypeCode.Int16:
					{
						short data = 0;
						DataPacketed (ref data);
						d = data;
					}
				break;
			case TypeCode.Int32:
					{
						Int32 data = 0;
						DataPacketed (ref data);
						d = data;
					}
				break;
			case TypeCode.Int64:
					{
						Int64 data = 0;
						DataPacketed (ref data);
						d = data;
					}
				break;
			case TypeCode.Object:
				if (type.IsSubclassOf (typeof(VPacketBase))) {
						// Only a missing instance is created, through the parameterless
						// constructor; an existing nested packet is filled in place. Arrays always
						// pass null here, so their nested elements are always new.
						if (d == null){
                            d = Activator.CreateInstance(type); 
                        }

						var d1 = d as VPacketBase;
						d1.start = this.GOffset;
						// The child is given the bytes left after the parent's position: with
						// nSize 20 and Offset 6 it gets 14 and reads from start + 6, and the
						// parent then advances by what the child reports reading.
						Int64 tmp = d1.FromData (this.arrcData, this.nSize - Offset);
						Offset += tmp;
				} else {
					XDebug.LogError ("DataPacketed no type: Object", LogType.NetworkManager);
				}
				break;
			case TypeCode.SByte:
				XDebug.LogError ("DataPacketed no type: SByte", LogType.NetworkManager);
				break;
			case TypeCode.Single:
					{
						float data = 0;
						DataPacketed (ref data);
						d = data;
					}
				break;
			case TypeCode.String:
				XDebug.LogError ("DataPacketed no type: String", LogType.NetworkManager);
				break;
			case TypeCode.UInt16:
					{
						UInt16 data = 0;
						DataPacketed (ref data);
						d = data;
					}
				break;
			case TypeCode.UInt32:
					{
						UInt32 data = 0;
						DataPacketed (ref data);
						d = data;
					}
				break;
			case TypeCode.UInt64:
					{
						UInt64 data = 0;
						DataPacketed (ref data);
						d = data;
					}
				break;
			}
		}
        /// <summary>
        /// 解析
        /// d为空才实例化
        /// </summary>
        /// <param name="d"></param>
        protected void DataPacketed<T>(ref T d) {
            // The type comes from the current value, not from T, so d must be non-null; FromData
            // calls this with T as object, which is why fields need a value even before reading.
            Type tType = d.GetType();
            object tOut = d;
            DataPacketed(tType, ref tOut);
            d = (T)tOut;
        }

        #region Array

		/// <summary>
		/// 所有数组要将实际长度赋值到数组前，才可解析该数组类型
		/// 例如:UInt32[] x;<br/>
		///	固定长度为8:此处size==8; <br/>
		///	长度在数据类中: int age;此处size==age;<br/>
		///	长度在H类中: size==H.age;<br/>
		/// </summary>
		/// <param name="array">数组</param>
		/// <param name="size">数组长度</param>
		protected void ArrayPacket(Array array, Int32 size) {
            // An array with fewer elements than size only logs, and nothing is written for the
            // field, so later fields shift.
            Int32 t_len = array == null ? 0 : array.Length;
            if (t_len < size) {
                XDebug.LogErrorFormat(LogType.NetworkManager, "数组实际长度不够:{0},{1},{2}", array, t_len, size);
                return;
            }
            
			Type type = array.GetType().GetElementType();
			// Byte arrays are copied in one step, which gives the same bytes as writing each
			// element.
			if (type == typeof(byte)) {
				Array.Copy(array, 0, arrcData, GOffset, size);
				Offset += size;
				return;
			}
			TypeCode typeCode = System.Type.GetTypeCode(type);
            // Each element goes through the element type's code, so nested packet elements follow
            // the Object path and write themselves.
            for (int i = 0; i < size; i++) {
                this.DataPacket(typeCode,array.GetValue(i));
            }
        }
        /// <summary>
        /// A two-argument call binds to the overload above, because C# prefers the candidate that
        /// needs no default; this one handles 2-D arrays and falls back to the other when size1 is
        /// 0.
        /// </summary>
        protected void ArrayPacket(Array array, Int32 size, Int32 size1 = 0) {
            if (size1 == 0){ 
				ArrayPacket(array, size);
				return;
			}
            Int32 t_len0 = 0;
            Int32 t_len1 = 0;
            if (array != null) {
                t_len0 = array.GetLength(0);
                t_len1 = array.GetLength(1);
            }
            if (t_len0 < size) {
                XDebug.LogErrorFormat(LogType.NetworkManager, "数组实际长度不够:{0},{1},{2}", array, t_len0, size);
                return;
            }
            if (t_len1 < size1) {
                XDebug.LogErrorFormat(LogType.NetworkManager, "数组实际长度不够:{0},{1},{2}", array, t_len1, size1);
                return;
            }
			Type type = array.GetType().GetElementType();
			var typeCode = Type.GetTypeCode(type);
			// Row-major order: a 2x3 array goes out as [0,0], [0,1], [0,2], [1,0], [1,1], [1,2].
			for (int i = 0; i < size; i++) {
				for (int j = 0; j < size1; j++) {
                    this.DataPacket(typeCode, array.GetValue(i, j));
                }
            }
		}
		/// <summary>
		/// Reads into the caller's array, so its length sets how many elements are read; the array
		/// must be allocated with the wire count beforehand.
		/// </summary>
		protected void ArrayPacketed(Array array, Int32 size) {
            Int32 t_len = array == null ? 0 : array.Length;
            if (t_len < size) {
                XDebug.LogErrorFormat(LogType.NetworkManager, "数组实际长度不够:{0},{1},{2}", array, t_len, size);
                return;
            }
			Type type = array.GetType().GetElementType();
			if (type == typeof(byte)) {
				Array.Copy(arrcData, GOffset, array, 0, size);
				Offset += size;
				return;
			}

            for (int i = 0; i < size; i++) {
                Object value = null;
                // value starts as null, so each read creates a fresh boxed value or packet before
                // SetValue stores it.
                this.DataPacketed(type, ref value);
                array.SetValue(value, i);
            }
        }
        protected void ArrayPacketed(Array array, Int32 size, Int32 size1 = 0) {
            if (size1 == 0) {
				ArrayPacketed(array, size);
				return;
			}
            Int32 t_len0 = 0;
            Int32 t_len1 = 0;
			if (array != null) {
                t_len0 = array.GetLength(0);
                t_len1 = array.GetLength(1);
            }
            if (t_len0 < size) {
                XDebug.LogErrorFormat(LogType.NetworkManager, "数组实际长度不够:{0},{1},{2}", array, t_len0, size);
                return;
            }
            if (t_len1 < size1) {
                XDebug.LogErrorFormat(LogType.NetworkManager, "数组实际长度不够:{0},{1},{2}", array, t_len1, size1);
                return;
            }
			Type type = array.GetType().GetElementType();
            // Reads in the same row-major order that ArrayPacket writes.
            for (int i = 0; i < size; i++) {
				for (int j = 0; j < size1; j++) {
                    Object value = null;
                    this.DataPacketed(type, ref value);
                    array.SetValue(value, i, j);
				}
            }
        }
		#endregion Array

		#region 带有Mask标记的序列化
		/// <summary>
		/// 带有Mask标记的序列化
		/// </summary>
		/// <param name="value"></param>
		/// <param name="mask"></param>
		protected void DataPacketMask(object value, Int32 mask) {
            // The field goes out only when nMask shares a bit with mask: with nMask 0b101, mask
            // 0b100 writes it and mask 0b010 skips it, so reader and writer need the same nMask.
            if ((nMask & mask) != 0) {
                DataPacket(value);
            }
        }

        protected void DataPacketMasked<T>(ref T value, Int32 mask) {
            // Reading skips in the same way and consumes no bytes when the bit is clear.
            if ((nMask & mask) != 0) {
                DataPacketed(ref value);
            }
        }

        protected void ArrayPacketMask(Array array, Int32 size, Int32 mask) {
            if ((nMask & mask) != 0) {
                ArrayPacket(array, size);
            }
        }

        protected void ArrayPacketMask(Array array, Int32 size, Int32 size1, Int32 mask) {
            if ((nMask & mask) != 0) {
                ArrayPacket(array, size, size1);
            }
        }
        protected void ArrayPacketMasked(Array array, Int32 size, Int32 mask) {
            if ((nMask & mask) != 0) {
                ArrayPacketed(array, size);
            }
        }

        protected void ArrayPacketMasked(Array array, Int32 size, Int32 size1, Int32 mask) {
            if ((nMask & mask) != 0) {
                ArrayPacketed(array, size, size1);
            }
        }
		#endregion

		#region 字符串

		/// <summary>
		/// 字符串序列化
		/// 字符串会作为最后一位，数据正常情况下包含结束符
		/// </summary>
		/// <param name="pcText">pcText字符串</param>
		protected void StringPacket(char[] pcText) {
            // Writes chars, two bytes each, up to and including the first '\0': "ab\0xyz" writes
            // a, b and the terminator, six bytes. Without a terminator, the whole array is written
            // and an error is logged.
            for (int i = 0; i < pcText.Length; i++) {
                DataPacket(pcText[i]);
                if (0 == pcText[i]) {
                    return;
                }
            }
            XDebug.LogError("StringPacket发现字符串无结尾字符", LogType.NetworkManager);
        }
        protected void StringPacketed(char[] pcText) {
            for (int i = 0; i < pcText.Length; i++) {
                // Reads into the existing array and stops after a '\0' is read; the array length
                // caps the read, and slots after the terminator keep their old values.
                DataPacketed(ref pcText[i]);
                if (0 == pcText[i]) {
                    return;
                }
			}
            XDebug.LogError("StringPacketed发现字符串无结尾字符", LogType.NetworkManager);
        }
        protected void AStringPacket(byte[] pcText) {
            // Same rule, with one byte per element.
            for (int i = 0; i < pcText.Length; i++) {
                DataPacket(pcText[i]);
                if (0 == pcText[i]) {
                    return;
                }
            }
            XDebug.LogError("AStringPacketed发现字符串无结尾字符", LogType.NetworkManager);
        }
        protected void AStringPacketed(byte[] pcText) {
            // Byte-reading counterpart of StringPacketed.
            for (int i = 0; i < pcText.Length; i++) {
                DataPacketed(ref pcText[i]);
                if (0 == pcText[i]) {
                    return;
                }
            }
            XDebug.LogError("AStringPacketed发现字符串无结尾字符", LogType.NetworkManager);
        }
		#endregion
		#endregion

        public override Int64 ToData(byte[] arrcData, out Int64 nSize)
        {
            // Reset with no size; start is left alone so that a nested packet writes at the
            // position its parent set.
            Reset(arrcData);
            nSize = 0;
           
            // GetFields returns only public instance and static fields, so the private buffer,
            // start, _offset and the protected nMask are never serialized; ToData and FromData
            // agree on order because both use the same call.
            FieldInfo[] ff = this.GetType().GetFields();
            foreach (FieldInfo item in ff) {
                Type type = item.FieldType;
                object value = item.GetValue(this);
                // A null field aborts with -1, which ByteArray treats as failure.
                if (value == null) {
                    XDebug.LogError(string.Format("fieldValue == null:{0},{1}", this, item), LogType.NetworkManager);
                    return -1;
                }
                // BaseType is System.Array for any T[] field; rank-2 arrays also pass their second
                // length, while rank-1 arrays pass 0 and take the 1-D path. char[] fields are
                // written whole here, not up to a terminator.
                if (type.BaseType == typeof(System.Array)) {
                    Array array = (Array)value;
                    int arrayLength = array.GetLength(0);
                    int arrayLength1 = 0;
                    if (array.Rank == 2) {
                        arrayLength1 = array.GetLength(1);
                    }
                    this.ArrayPacket(array, arrayLength, arrayLength1);
                }
                else {
                    this.DataPacket(System.Type.GetTypeCode(type), value);
                }
            }
            // Bytes written relative to start, returned and also reported through nSize.
            return nSize = this.Offset;
        }
        
        public override Int64 FromData(byte[] arrcData, Int64 nSize)
        {
            // Unlike ToData, this keeps the total readable size so that nested packets can be told
            // how much remains.
            Reset(arrcData, nSize);
           
            FieldInfo[] ff = this.GetType().GetFields();
            foreach (FieldInfo item in ff) {
                Type type = item.FieldType;
                object value = item.GetValue(this);
                if (value == null) {
                    XDebug.LogError(string.Format("fieldValue == null:{0},{1}", this, item), LogType.NetworkManager);
                    // A null field stops reading and reports 0 bytes, not a negative result.
                    return 0;
                }
                if (type.BaseType == typeof(System.Array)) {
                    Array array = (Array)value;
                    int arrayLength = array.GetLength(0);
                    int arrayLength1 = 0;
                    if (array.Rank == 2) {
                        arrayLength1 = array.GetLength(1);
                    }

                    this.ArrayPacketed(array, arrayLength, arrayLength1);
                    // The array was filled in place; SetValue stores the same reference back.
                    item.SetValue(this, array);
                }else{ 
                    this.DataPacketed(ref value);
                    // value was boxed, so the field is set from the box; a nested packet field
                    // holds the same instance, now filled.
                    item.SetValue(this, value);
                }
            }

            return this.Offset;
        }
        
        protected override void OnDeserialize(Int64 length)
        {
            // length is the size handed to Deserialize, data.Length by default: a 10-byte buffer
            // whose fields read 8 bytes logs 10|8, but the packet is still returned.
            if (Offset != length) {
                XDebug.LogError(string.Format("解包出错:{0}（长度不对应）:{1}|{2}",this,length,Offset), LogType.NetworkManager);
            }
        }
    }
}
