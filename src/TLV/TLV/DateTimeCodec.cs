/*
 * Converts a DateTime to and from a compressed long that counts milliseconds since 1970-01-01 UTC,
 * so sub-millisecond ticks are lost on encode.
 */
using System;
using UnityEngine;

namespace TLVCodec
{
    public class DateTimeCodec: BaseCodec
    {
		
        private static DateTime csharpEpoch = new DateTime(1601, 1, 1, 0, 0,0, 0);//100毫微妙的正常时间
        private static DateTime javaEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        private static DateTime UTCBaseTime=new DateTime(1970, 1, 1, 0, 0, 0,DateTimeKind.Utc);

        public DateTimeCodec () {

        }

        public override object Decode (TLVCodec.Reader reader,Type t) {
            Int64 jsTime = (Int64)reader.ReadLongAndDecompression();
            // One millisecond is 10000 ticks. Example: 1500 gives 1970-01-01 00:00:01.5 UTC, which
            // is then converted to local time.
            DateTime time = UTCBaseTime.Add(new TimeSpan(jsTime * 10000)).ToLocalTime();
            return time;
        }

        public override void Encode (object entity, TLVCodec.Writer writer) {
	
            // deltaEpoch is the gap in milliseconds between 1601 and 1970; subtracting it from the
            // milliseconds since 1601 gives milliseconds since 1970.
            Int64 deltaEpoch = (javaEpoch.ToFileTimeUtc() - csharpEpoch.ToFileTimeUtc()) / 10000;
            Int64 jsTime = (((DateTime)entity).ToUniversalTime().Ticks - csharpEpoch.Ticks) / 10000 - deltaEpoch;
            writer.WriteLongAndCompress(jsTime);
        }

        public override Type GetTargetType () {
            return typeof(DateTime);
        }
    }
}
