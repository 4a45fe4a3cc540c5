// Stand-in for the SDK's native library: fax on a simulated line device. Once both ends of a
// connection are fax calls, the TIFF document one end sends (SendFax) reaches the file the other
// end receives into (ReceiveFax), page by page through T.30 phases B, C and D, T.38 on the SIP
// line and Softfax on the ISDN line; then both calls are cleared.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static XCsdk.net.XCwrapper;

namespace XCsdk.net.Simulation
{
    internal partial class Call
    {
        /// <summary>The fax session this call takes part in, null before one starts.</summary>
        internal FaxSession Fax;
        /// <summary>The document SendFax gave, and the file ReceiveFax gave.</summary>
        internal Tiff FaxDocument;
        internal string FaxReceiveFile;
        /// <summary>The files of the documents AppendFax gave, sent after the document being sent.</summary>
        internal readonly List<List<string>> FaxDocuments = new List<List<string>>();
        /// <summary>Received data not yet read with ReceiveData (FaxPassReceiveData; SendData, LIEnableRxData).</summary>
        internal readonly List<byte> RxData = new List<byte>();

        bool FaxConnected
        {
            get { return State == CallState.Connected && Type == CallType.Fax && Far != null && Far.State == CallState.Connected && Far.Type == CallType.Fax; }
        }

        /// <summary>
        /// A fax connection whose answering end enables polling: the caller receives.
        /// </summary>
        bool Polling
        {
            get { return FaxConnected && (Outgoing ? Far : this).Get(CallPropertyType.FaxEnablePolling, 0u) != 0; }
        }

        /// <summary>What GetCallInfo answers: Info, with polling as the connection has it now.</summary>
        internal CallInfo CurrentInfo
        {
            get
            {
                CallInfo info = Info;
                info.bPollingActive |= Polling;
                return info;
            }
        }

        /// <summary>
        /// Before dialling the type is set; a connected call changes its type, stops sending
        /// voice, and gets CallConnected for its new data channel.
        /// </summary>
        internal ReturnCode SetType(CallType NewType)
        {
            if (State != CallState.Null && (State != CallState.Connected || Far == null))
                return ReturnCode.ErrorInvalidState;
            Props[CallPropertyType.CallType] = (uint)NewType;
            if (State == CallState.Connected)
            {
                StopSending();
                Post(Event.CallConnected);
            }
            return ReturnCode.Success;
        }

        /// <summary>
        /// The caller sends, or under polling the answering end. A connected voice call turned
        /// to fax sends before its far end is a fax call: the far end hears the calling tone,
        /// reported as DTMF 'X', and the session starts once it receives.
        /// </summary>
        internal ReturnCode SendFax(Tiff Document)
        {
            bool calling = State == CallState.Connected && Type == CallType.Fax && Far != null && Far.State == CallState.Connected && Far.Type == CallType.Voice;
            if (Document == null || !(FaxConnected || calling) || Fax != null || FaxDocument != null || Outgoing == Polling)
                return ReturnCode.ErrorInvalidState;
            FaxDocument = Document;
            if (calling && Far.ReportDtmf)
                Far.Post(Event.DTMFReceived, 'X');
            FaxSession.Start(this, Far);
            return ReturnCode.Success;
        }

        /// <summary>The file is created here; it gets the document at the end of the session.</summary>
        internal ReturnCode ReceiveFax(string Filename)
        {
            if (!FaxConnected || Fax != null || FaxReceiveFile != null || Outgoing != Polling)
                return ReturnCode.ErrorInvalidState;
            try
            {
                File.Create(Filename).Dispose();
            }
            catch (Exception)
            {
                return ReturnCode.ErrorInvalidState;
            }
            FaxReceiveFile = Filename;
            FaxSession.Start(Far, this);
            return ReturnCode.Success;
        }

        internal uint ReceiveData(byte[] Data, uint Capacity)
        {
            int count = Math.Min((int)Math.Min(Capacity, (uint)Data.Length), RxData.Count);
            RxData.CopyTo(0, Data, 0, count);
            RxData.RemoveRange(0, count);
            return (uint)count;
        }

        /// <summary>The DIS bits this end offers: the features FaxCapabilities decodes.</summary>
        internal byte[] FaxFeatures
        {
            get
            {
                uint speed = FaxSession.MaxSpeed(this);
                byte speeds = (byte)((speed >= 14400) ? 0x2C : (speed >= 9600) ? 0x0C : (speed >= 4800) ? 0x08 : 0);
                return new byte[] { 0, (byte)(0x42 | speeds | (FaxSession.Disabled(this, CallPropertyType.FaxDisableMR, FaxOptions.DisableMR) ? 0 : 0x80)
                    | (Get(CallPropertyType.FaxEnablePolling, 0u) != 0 ? 1 : 0)), 0,
                    (byte)((FaxSession.Disabled(this, CallPropertyType.FaxDisableECM, FaxOptions.DisableECM) ? 0 : 0x04) | (FaxSession.Disabled(this, CallPropertyType.FaxDisableMMR, FaxOptions.DisableMMR) ? 0 : 0x40)) };
            }
        }
    }

    /// <summary>
    /// A fax session between a sending and a receiving call: phase B, then per page phase C
    /// (the scan lines and the document data pass at a steady pace) and phase D, FaxDocumentSent
    /// after the last page of each document and the sender's next document, then the result and
    /// the clearing of both calls. Each step has its time from the session's start.
    /// </summary>
    internal class FaxSession
    {
        const int PhaseBTime = 300, PageTime = 1000, PhaseDTime = 200;
        internal readonly Call Sender, Receiver;
        Tiff m_Document;
        readonly long m_Start;
        readonly List<KeyValuePair<long, Action>> m_Steps = new List<KeyValuePair<long, Action>>();
        int m_Next, m_Page = -1, m_Delivered;

        /// <summary>Starts a session where the one end sends and the other is ready to receive.</summary>
        internal static void Start(Call Sender, Call Receiver)
        {
            if (Sender.FaxDocument != null && Receiver.FaxReceiveFile != null)
                Sender.Fax = Receiver.Fax = new FaxSession(Sender, Receiver);
        }

        FaxSession(Call Sender, Call Receiver)
        {
            this.Sender = Sender;
            this.Receiver = Receiver;
            m_Document = Sender.FaxDocument;
            m_Start = Sim.Now;
            m_Steps.Add(new KeyValuePair<long, Action>(0, PhaseB));
            Schedule(0, PhaseBTime);
        }

        /// <summary>Phases C and D of the document's pages from the first given, then the next document.</summary>
        void Schedule(int First, long Start)
        {
            for (int page = First; page < m_Document.Pages.Count; page++)
            {
                int p = page;
                long start = Start + (page - First) * (PageTime + PhaseDTime);
                m_Steps.Add(new KeyValuePair<long, Action>(start, () => PhaseC(p)));
                m_Steps.Add(new KeyValuePair<long, Action>(start + PageTime, () => PhaseD(p)));
            }
            m_Steps.Add(new KeyValuePair<long, Action>(Start + (m_Document.Pages.Count - First) * (PageTime + PhaseDTime), Next));
        }

        /// <summary>The sender's next document follows, its pages joining those received; without one the session ends.</summary>
        void Next()
        {
            Tiff next = (Sender.FaxDocuments.Count == 0) ? null : Tiff.Read(m_Document.Files.Concat(Sender.FaxDocuments[0]).ToArray());
            if (next == null)
            {
                Finish();
                return;
            }
            Sender.FaxDocuments.RemoveAt(0);
            int first = m_Document.Pages.Count;
            m_Document = next;
            Schedule(first, m_Steps[m_Next - 1].Key);
        }

        internal void Tick(long Now)
        {
            long time = Now - m_Start;
            while (m_Next < m_Steps.Count && m_Steps[m_Next].Key <= time)
                m_Steps[m_Next++].Value();
            if (m_Page >= 0)
                Progress(m_Page, Math.Min(1.0, (time - m_Steps[m_Next - 1].Key) / (double)PageTime));
        }

        /// <summary>The highest speed an end allows: its FaxMaxSpeed, else its device's; automatic is V.17's 14400.</summary>
        internal static uint MaxSpeed(Call End)
        {
            uint speed = End.Get(CallPropertyType.FaxMaxSpeed, (uint)End.Line.Fax.DefaultMaxSpeed);
            return (speed == 0) ? 14400 : speed;
        }

        /// <summary>True where the end's property, else its device's fax options, disables the feature.</summary>
        internal static bool Disabled(Call End, CallPropertyType Property, FaxOptions Option)
        {
            return End.Get(Property, ((End.Line.Fax.FaxOptions & Option) != 0) ? 1u : 0u) != 0;
        }

        static string LocalId(Call End)
        {
            return End.Get<string>(CallPropertyType.FaxLocalId, null) ?? End.Line.Fax.LocalFaxId ?? "";
        }

        void Both(Action<Call, Call> Action)
        {
            Action(Sender, Receiver);
            Action(Receiver, Sender);
        }

        static void Status(Call End, FaxStatusType Type)
        {
            if (End.Get(CallPropertyType.EnableFaxStatusReporting, 0u) != 0)
                End.Post(Event.DetailedFaxStatus, (uint)Type);
        }

        static void Phase(Call End, FaxPhase Phase, FaxStatusType Type)
        {
            End.Props[CallPropertyType.FaxT30Phase] = (uint)Phase;
            Status(End, FaxStatusType.PhaseReport | Type);
        }

        /// <summary>Negotiation: each end learns the other's id and features and the session's parameters.</summary>
        void PhaseB()
        {
            uint speed = Math.Min(MaxSpeed(Sender), MaxSpeed(Receiver));
            bool ecm = !Disabled(Sender, CallPropertyType.FaxDisableECM, FaxOptions.DisableECM) && !Disabled(Receiver, CallPropertyType.FaxDisableECM, FaxOptions.DisableECM);
            bool mmr = ecm && !Disabled(Sender, CallPropertyType.FaxDisableMMR, FaxOptions.DisableMMR) && !Disabled(Receiver, CallPropertyType.FaxDisableMMR, FaxOptions.DisableMMR);
            bool mr = !Disabled(Sender, CallPropertyType.FaxDisableMR, FaxOptions.DisableMR) && !Disabled(Receiver, CallPropertyType.FaxDisableMR, FaxOptions.DisableMR);
            bool polling = Receiver.Outgoing;
            Both((end, far) =>
            {
                end.Props[CallPropertyType.FaxMediaMode] = (uint)(end.Line.Sip ? FaxMediaMode.T38 : FaxMediaMode.Softfax);
                end.Props[CallPropertyType.TxSpeed] = end.Props[CallPropertyType.RxSpeed] = end.Info.RxSpeed = speed;
                end.Props[CallPropertyType.FaxRemoteId] = end.Info.RemoteFaxId = LocalId(far);
                end.Props[CallPropertyType.FaxRemoteFeatures] = far.FaxFeatures;
                end.Props[CallPropertyType.FaxPages] = end.Info.dwFaxPages = 0;
                end.Info.bECMActive = ecm;
                end.Info.bMMRActive = mmr;
                end.Info.bMRActive = mr;
                end.Info.bPollingActive = polling;
                PageParameters(end, 0);
                Phase(end, FaxPhase.B, FaxStatusType.DISReport | FaxStatusType.DCSReport);
            });
        }

        void PageParameters(Call End, int Page)
        {
            End.Props[CallPropertyType.FaxHorizontalResolution] = m_Document.Pages[Page].XDpi;
            End.Props[CallPropertyType.FaxVerticalResolution] = m_Document.Pages[Page].YDpi;
            End.Props[CallPropertyType.FaxPageImageLinesSent] = 0u;
        }

        void PhaseC(int Page)
        {
            m_Page = Page;
            Both((end, far) =>
            {
                PageParameters(end, Page);
                Phase(end, FaxPhase.C, 0);
            });
        }

        /// <summary>
        /// The part of the page sent so far: its scan lines, and the document data up to that
        /// point to the receiver (as DataAvailable with FaxPassReceiveData, a T.38 packet on the
        /// SIP line).
        /// </summary>
        void Progress(int Page, double Part)
        {
            Tiff.Page page = m_Document.Pages[Page];
            Both((end, far) => end.Props[CallPropertyType.FaxPageImageLinesSent] = (uint)(page.Lines * Part));
            int due = (int)(m_Document.Bytes.Length * (Page + Part) / m_Document.Pages.Count);
            if (due <= m_Delivered)
                return;
            Receiver.T38Packets++;
            if (Receiver.Get(CallPropertyType.FaxPassReceiveData, 0u) != 0)
            {
                Receiver.RxData.AddRange(m_Document.Bytes.Skip(m_Delivered).Take(due - m_Delivered));
                Receiver.Post(Event.DataAvailable, (uint)Receiver.RxData.Count);
            }
            m_Delivered = due;
        }

        void PhaseD(int Page)
        {
            Progress(Page, 1.0);
            m_Page = -1;
            Tiff.Page page = m_Document.Pages[Page];
            Both((end, far) =>
            {
                end.Props[CallPropertyType.FaxPages] = end.Info.dwFaxPages = (uint)Page + 1;
                end.Props[CallPropertyType.FaxPageQuality] = (uint)FaxPageQuality.Perfect;
                end.Props[CallPropertyType.FaxReportPageQuality] = new FaxPageQualityDetails { TotalScanLines = page.Lines, TotalBytes = page.Bytes };
                Phase(end, FaxPhase.D, FaxStatusType.QualityReport | (end.Info.bECMActive ? FaxStatusType.PartialPageReport : 0));
            });
            Sender.Post(Event.FaxPageSent);
            Receiver.Post(Event.FaxPageReceived);
            if (Page == m_Document.Pages.Count - 1)
                Sender.Post(Event.FaxDocumentSent);
        }

        /// <summary>
        /// The receiver's file gets the document; both ends get the result (0 success, 41
        /// unspecified error where the file could not be written), then both calls are cleared.
        /// </summary>
        void Finish()
        {
            uint result = 0;
            try
            {
                File.WriteAllBytes(Receiver.FaxReceiveFile, m_Document.Bytes);
            }
            catch (Exception)
            {
                result = 41;
            }
            Both((end, far) =>
            {
                end.Props[CallPropertyType.FaxResultReport] = result;
                Status(end, FaxStatusType.ResultReport);
            });
            Sender.Post(Event.FaxSent);
            Receiver.Post(Event.FaxReceived);
            SipDialog.Send(Sender, Receiver, "BYE sip:" + Receiver.OwnNumber + "@" + SipDialog.Host + " SIP/2.0", "BYE", false, 0);
            SipDialog.Send(Receiver, Sender, "SIP/2.0 200 OK", "BYE", false, 0);
            Sender.End(16, DisconnectReason.NormalCallClearing);
            Receiver.End(16, DisconnectReason.NormalCallClearing);
        }
    }

    /// <summary>
    /// A fax document: the bytes of its TIFF file, and each page's scan lines, data size and
    /// resolution (pels per inch) from its image file directory. Several files become one
    /// multi-page TIFF, their directories and image data copied into it.
    /// </summary>
    internal class Tiff
    {
        internal struct Page
        {
            internal uint Lines, Bytes, XDpi, YDpi;
        }

        /// <summary>A directory entry with its value bytes in little-endian order.</summary>
        class Entry
        {
            internal ushort Tag, Type;
            internal uint Count;
            internal byte[] Value;
        }

        /// <summary>Bytes per value of each field type; a rational is two 4-byte numbers.</summary>
        static readonly int[] s_Sizes = { 0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8 };
        /// <summary>Tags pointing into their file that a copied directory leaves out.</summary>
        static readonly ushort[] s_Pointers = { 288, 289, 330, 513, 514, 34665, 34853 };
        const ushort ImageLength = 257, StripOffsets = 273, StripByteCounts = 279, XResolution = 282, YResolution = 283, ResolutionUnit = 296, TileOffsets = 324, TileByteCounts = 325;

        internal byte[] Bytes;
        internal string[] Files;
        internal readonly List<Page> Pages = new List<Page>();

        /// <summary>The document of the files, or null where one is no TIFF file.</summary>
        internal static Tiff Read(string[] Files)
        {
            try
            {
                List<KeyValuePair<byte[], List<Entry>>> pages = new List<KeyValuePair<byte[], List<Entry>>>();
                foreach (string file in Files)
                {
                    byte[] data = File.ReadAllBytes(file);
                    pages.AddRange(Directories(data).Select(d => new KeyValuePair<byte[], List<Entry>>(data, d)));
                }
                Tiff document = new Tiff { Bytes = (Files.Length == 1) ? pages[0].Key : Write(pages), Files = Files };
                foreach (List<Entry> d in pages.Select(p => p.Value))
                {
                    double unit = (Number(d, ResolutionUnit, 0) == 3) ? 2.54 : 1;
                    Entry counts = Find(d, StripByteCounts) ?? Find(d, TileByteCounts);
                    document.Pages.Add(new Page
                    {
                        Lines = (uint)Number(d, ImageLength, 0),
                        Bytes = (uint)Enumerable.Range(0, (int)counts.Count).Sum(i => Number(counts, i)),
                        XDpi = (uint)Math.Round(Number(d, XResolution, 0) * unit),
                        YDpi = (uint)Math.Round(Number(d, YResolution, 0) * unit)
                    });
                }
                return (document.Pages.Count > 0) ? document : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        static Entry Find(List<Entry> Directory, ushort Tag)
        {
            return Directory.FirstOrDefault(e => e.Tag == Tag);
        }

        static double Number(List<Entry> Directory, ushort Tag, int Index)
        {
            Entry entry = Find(Directory, Tag);
            return (entry == null) ? 0 : Number(entry, Index);
        }

        static double Number(Entry Entry, int Index)
        {
            switch (Entry.Type)
            {
                case 1: return Entry.Value[Index];
                case 3: return BitConverter.ToUInt16(Entry.Value, 2 * Index);
                case 4: return BitConverter.ToUInt32(Entry.Value, 4 * Index);
                case 5: return BitConverter.ToUInt32(Entry.Value, 8 * Index) / (double)Math.Max(1u, BitConverter.ToUInt32(Entry.Value, 8 * Index + 4));
                default: throw new InvalidDataException();
            }
        }

        static ulong Field(byte[] Data, int At, int Size, bool BigEndian)
        {
            ulong value = 0;
            for (int i = 0; i < Size; i++)
                value |= (ulong)Data[At + (BigEndian ? Size - 1 - i : i)] << (8 * i);
            return value;
        }

        /// <summary>The image file directories of a TIFF file (either byte order).</summary>
        static List<List<Entry>> Directories(byte[] Data)
        {
            bool big = Data[0] == 'M';
            if (Data[0] != Data[1] || (Data[0] != 'I' && !big) || Field(Data, 2, 2, big) != 42)
                throw new InvalidDataException();
            List<List<Entry>> directories = new List<List<Entry>>();
            for (int at = (int)Field(Data, 4, 4, big); at != 0 && directories.Count < 1000; )
            {
                int count = (int)Field(Data, at, 2, big);
                List<Entry> entries = new List<Entry>();
                for (int i = 0; i < count; i++)
                {
                    int e = at + 2 + 12 * i;
                    Entry entry = new Entry { Tag = (ushort)Field(Data, e, 2, big), Type = (ushort)Field(Data, e + 2, 2, big), Count = (uint)Field(Data, e + 4, 4, big) };
                    if (entry.Type >= s_Sizes.Length || entry.Type == 0)
                        continue;
                    int unit = (entry.Type == 5 || entry.Type == 10) ? 4 : s_Sizes[entry.Type];
                    entry.Value = new byte[checked((int)entry.Count * s_Sizes[entry.Type])];
                    int from = (entry.Value.Length <= 4) ? e + 8 : (int)Field(Data, e + 8, 4, big);
                    for (int k = 0; k < entry.Value.Length; k += unit)
                        BitConverter.GetBytes(Field(Data, from + k, unit, big)).Take(unit).ToArray().CopyTo(entry.Value, k);
                    entries.Add(entry);
                }
                directories.Add(entries);
                at = (int)Field(Data, at + 2 + 12 * count, 4, big);
            }
            return directories;
        }

        /// <summary>
        /// A little-endian TIFF file with the pages: each page's image data, its values longer
        /// than 4 bytes, then its directory, linked from the one before.
        /// </summary>
        static byte[] Write(List<KeyValuePair<byte[], List<Entry>>> Pages)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 });
            long link = stream.Position;
            writer.Write(0u);
            foreach (KeyValuePair<byte[], List<Entry>> page in Pages)
            {
                List<Entry> entries = page.Value.Where(e => !s_Pointers.Contains(e.Tag)).OrderBy(e => e.Tag).ToList();
                Entry offsets = Find(entries, StripOffsets) ?? Find(entries, TileOffsets), counts = Find(entries, StripByteCounts) ?? Find(entries, TileByteCounts);
                uint[] moved = new uint[offsets.Count];
                for (int i = 0; i < moved.Length; i++)
                {
                    moved[i] = Align(writer);
                    writer.Write(page.Key, (int)Number(offsets, i), (int)Number(counts, i));
                }
                entries[entries.IndexOf(offsets)] = new Entry { Tag = offsets.Tag, Type = 4, Count = offsets.Count, Value = moved.SelectMany(BitConverter.GetBytes).ToArray() };
                uint[] places = new uint[entries.Count];
                for (int i = 0; i < entries.Count; i++)
                {
                    if (entries[i].Value.Length > 4)
                    {
                        places[i] = Align(writer);
                        writer.Write(entries[i].Value);
                    }
                }
                uint directory = Align(writer);
                stream.Position = link;
                writer.Write(directory);
                stream.Position = directory;
                writer.Write((ushort)entries.Count);
                for (int i = 0; i < entries.Count; i++)
                {
                    writer.Write(entries[i].Tag);
                    writer.Write(entries[i].Type);
                    writer.Write(entries[i].Count);
                    writer.Write((entries[i].Value.Length > 4) ? BitConverter.GetBytes(places[i]) : entries[i].Value.Concat(new byte[4]).Take(4).ToArray());
                }
                link = stream.Position;
                writer.Write(0u);
            }
            return stream.ToArray();
        }

        /// <summary>Pads the file to an even size; answers its size, where the next part begins.</summary>
        static uint Align(BinaryWriter Writer)
        {
            if ((Writer.BaseStream.Position & 1) != 0)
                Writer.Write((byte)0);
            return (uint)Writer.BaseStream.Position;
        }
    }
}
