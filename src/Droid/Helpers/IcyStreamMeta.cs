/*
 * Reads ICY (Shoutcast-style) metadata from a radio stream URL. retrieveMetadata connects with
 * Icy-MetaData: 1 and finds the icy-metaint interval, either in the HTTP headers or by parsing the
 * raw header block at the start of the body. It then skips that many audio bytes, reads one
 * metadata block, and parses its key='value'; pairs into the metadata dictionary. getMetadata
 * fetches lazily, getArtist reads StreamTitle, and setStreamUrl clears the cached result so the
 * next read reconnects.
 */
using Java.IO;
using Java.Net;
using Java.Util;
using Java.Util.Regex;
using System;
using System.Collections.Generic;
using System.IO;

namespace PrilaTra.Droid.Helpers
{
    public class IcyStreamMeta
    {

        protected URL streamUrl;
        private Dictionary<string,string> metadata;
        private bool isError;

        public IcyStreamMeta(URL streamUrl)
        {
            setStreamUrl(streamUrl);
            isError = false;
        }
        /// <summary>
        /// The artist is the text before the first "-" of StreamTitle: "Artist - Song" gives
        /// "Artist". Without a dash, IndexOf returns -1, Substring throws, and this returns "";
        /// so it does when the stream sent no metadata.
        /// </summary>
        public string getArtist()
        {
            Dictionary<string, string> data = getMetadata();
            if (data == null || !data.ContainsKey("StreamTitle"))
                return "";
            try
            {
                String displayTitle = data["StreamTitle"];

                String artist = displayTitle.Substring(0, displayTitle.IndexOf("-", StringComparison.CurrentCulture));
                return artist.Trim();
            }
            catch (ArgumentOutOfRangeException)
            {
                return "";
            }
        }

        public Dictionary<string,string> getMetadata()
        {
            // metadata stays null after a failed fetch, so each later call opens a new connection.
            // IsError reports that case.
            if (metadata == null)
            {
                refreshMeta();
            }
            return metadata;

        }


        public void refreshMeta()
        {

            retrieveMetadata();

        }

        private void retrieveMetadata()
        {
            URLConnection con = streamUrl.OpenConnection();
            // Icy-MetaData: 1 asks the server to insert metadata blocks into the audio data.
            con.SetRequestProperty("Icy-MetaData", "1");
            con.SetRequestProperty("Connection", "close");
            con.Connect();

            int metaDataOffset = 0;
            IDictionary<String, IList<String>> headers = con.HeaderFields;
            using Stream stream = con.InputStream;
            if (headers.ContainsKey("icy-metaint"))
            {
                metaDataOffset = Java.Lang.Integer.ParseInt(headers["icy-metaint"][0]);
            }
            else
            {
                // parse first entries of stream for stream header infos: only the header block up
                // to its empty line, at most 4096 bytes, since a live stream has no end
                Java.Lang.StringBuilder strHeaders = new Java.Lang.StringBuilder();
                int headerByte;
                while (strHeaders.Length() < 4096 && !strHeaders.ToString().EndsWith("\r\n\r\n") && (headerByte = stream.ReadByte()) != -1)
                {
                    strHeaders.Append(((char)headerByte).ToString());
                }

                Pattern p = Pattern.Compile("\\r\\n(icy-metaint):\\s*(.*)\\r\\n");
                Matcher m = p.Matcher(strHeaders.ToString());
                if (m.Find())
                {
                    metaDataOffset = Java.Lang.Integer.ParseInt(m.Group(2));
                }
            }

            // Without an interval there is no inline metadata to locate. The using declaration
            // still disposes the stream on this early return.
            if (metaDataOffset == 0)
            {
                isError = true;
                return;
            }

            int count = 0;
            int read = 0;
            // 4080 is the largest possible block, 255 × 16 from a one-byte length. It only applies
            // until the length byte sets the real size.
            int metadataBytes = 4080;
            bool inMetadata = false;
            Java.Lang.StringBuilder metadataBuffer = new Java.Lang.StringBuilder();
            while ((read = stream.ReadByte()) != -1)
            {
                // 1. count up until the position of the metadata is reached.
                // 2. read the length byte, which encodes the metadata length in blocks of 16 bytes
                // 3. read metadata until metadataBytes ends
                // 4. break

                count++;

                // Worked example with icy-metaint 8192: bytes 1 to 8192 are audio and byte 8193 is
                // the length byte, say 2, which gives 32. Bytes 8194 to 8225 are metadata, and the
                // loop breaks after byte 8225 once count exceeds 8224. A length byte of 0 breaks
                // at once and leaves the buffer empty.
                if (count == metaDataOffset + 1)
                    metadataBytes = read * 16;

                if (count > metaDataOffset + 1 && count <= metaDataOffset + 1 + metadataBytes)
                    inMetadata = true;
                else
                    inMetadata = false;

                // Zero bytes pad the block to a multiple of 16 and are dropped.
                if (inMetadata && read != 0)
                {
                    metadataBuffer.Append(((char)read).ToString());
                }
                if (count > metaDataOffset + metadataBytes)
                    break;
            }
            metadata = parseMetadata(metadataBuffer.ToString());
            stream.Close();

        }
        public bool IsError()
        {
            return isError;
        }

        public URL getStreamUrl()
        {
            return streamUrl;
        }

        public void setStreamUrl(URL streamUrl)
        {
            // Clearing the cache makes the next getMetadata call connect to the new URL.
            metadata = null;
            this.streamUrl = streamUrl;
            isError = false;
        }
        public static Dictionary<string, string> parseMetadata(string metaString)
        {
           Dictionary<String,String> meta = new Dictionary<String,String>();
            String[] metaParts = metaString.Split(";");
            // Each part between semicolons must be exactly key='value'. For example,
            // StreamTitle='A - B';StreamUrl=''; gives StreamTitle A - B and an empty StreamUrl. A
            // value containing ; or ' gets split or fails the pattern and is dropped. A repeated
            // key makes Add throw.
            Pattern p = Pattern.Compile("^([a-zA-Z]+)=\\'([^\\']*)\\'$");
            Matcher m;
            for (int i = 0; i < metaParts.Length; i++){
                m = p.Matcher(metaParts[i]);
                if (m.Find())
                {
                    meta.Add(m.Group(1), m.Group(2));
                }
            }
            return meta;
        }
    }
}
