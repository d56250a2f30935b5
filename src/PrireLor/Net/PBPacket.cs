/*
 * Adapts a protobuf message type to the Packet base. Value starts as an empty message, FromData
 * merges raw bytes into it, and ToData writes its serialized bytes into a caller's buffer.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using UnityEngine;

namespace PrireLor.Net
{
    public class PBPacket<T> : Packet where T : IMessage, new()
    {
        public PBPacket()
        {
            Value = new T();
        }

        public T Value { get; private set; }
        
        public override long FromData(byte[] arrcData, long nSize)
        {
            // MergeFrom merges into the existing Value, so decoding twice into one packet combines
            // fields instead of replacing them.
            Value.MergeFrom(arrcData, 0, (int)nSize);
            return nSize;
        }

        public override long ToData(byte[] arrcData, out long nSize)
        {
            byte[] bytes = Value.ToByteArray();
            nSize = bytes.Length;
            // Copies to offset 0; arrcData must hold at least nSize bytes, or CopyTo throws.
            bytes.CopyTo(arrcData, 0);
            return nSize;
        }

        protected override void OnDeserialize(long length)
        {
        }
    }
}
