/*
 * Talks to a Garmin receiver over a serial link, downloading and uploading routes and waypoints as
 * framed binary packets. Each public transfer opens SerialPort, reads or announces a record count,
 * exchanges one packet per record, and closes the port in finally; any failure in the try block
 * reaches the caller as an ApplicationException carrying the original message. Outgoing packets
 * are built byte by byte as DLE, packet id, size, data, a checksum from CalcCheckSum, DLE and ETX.
 * Replies are collected by GetResponse until a minimum length arrives. _totalRecords and
 * _processedRecords are shared by the calls of one transfer and feed the RecordProcessed progress
 * event.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;

namespace Ixrinex.Gps
{
    public partial class Garmin : IGps
    {
        //garmin portocol ids   
        private const byte PidAckByte = 0x06;
        private const byte PidNakByte = 0x15;
        private const byte PidProtocolArray = 0xfd;
        private const byte PidProductRqst = 0xfe;
        private const byte PidProductData = 0xff;
        private const byte PidCommandData = 0x0a;
        private const byte PidXferCmplt = 0x0c;
        private const byte PidDateTimeData = 0x0e;
        private const byte PidPositiondata = 0x11;
        private const byte PidPrxWptData = 0x13;
        private const byte PidRecords = 0x1b;
        private const byte PidRteHeader = 0x1d;
        /// <summary>
        /// PidRteWayptHeader and PidRteWptData share the value 0x1e. The first is named in the
        /// acknowledgements sent while reading routes; the second is the packet id SendWaypoint
        /// uses for route waypoints.
        /// </summary>
        private const byte PidRteWayptHeader = 0x1e;
        private const byte PidRteWptData = 0x1e;
        private const byte PidAlmanacData = 0x1f;
        private const byte PidTrkData = 0x22;
        private const byte PidWptData = 0x23;
        private const byte PidPvtData = 0x33;
        private const byte PidGetSoftwareVer = 0x1c;
        private const byte PidSoftwareVer = 0x20;
        //DLE - Control signal to notify device that following byte is data
        private const byte DLE = 0x10;
        //ETX - Control signal to notify device that routine communication is complete and following byte is checksum
        private const byte ETX = 0x03;

        /// <summary>
        /// Backing delegate for RecordProcessed, invoked by GetNextRecord, SendRoute and
        /// SendWaypoint after each record.
        /// </summary>
        private ProgressEventHandler _progressEvent;
        /// <summary>
        /// Both accessors are Synchronized, so subscribing and unsubscribing run under a lock on
        /// this instance.
        /// </summary>
        public event ProgressEventHandler RecordProcessed
        {
            [MethodImpl(MethodImplOptions.Synchronized)] add { _progressEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)] remove { _progressEvent -= value; }
        }

        /// <summary>
        /// Size of the current transfer and how far it has got. Each public transfer method resets
        /// them, and they are passed to ProgressEventArgs.
        /// </summary>
        private int _totalRecords;
        private int _processedRecords;

        /// <summary>
        /// Sets link defaults only; nothing is opened or sent until a transfer method runs.
        /// </summary>
        public Garmin()
        {
            //defaults;

            //baud: 9600
            SerialPort.BaudRate = 9600;

            //8 bits
            SerialPort.ByteSize = 8;

            //1 stop bit , 0x00 One, 0x02 Two
            SerialPort.StopBits = 0;

            //None, 0x00 None, 0x01 Odd, 0x02 Even, 0x03 Mark, 0x04 Space
            SerialPort.Parity = 0;
        }

        /// <summary>
        /// Reads every route together with its waypoints. The count from RouteCount covers header
        /// and waypoint records alike, which is the same total SendRoutes uploads. Each loop pass
        /// acknowledges the previous packet and fetches the next record. Records are expected in
        /// order, each route header followed by its own waypoints.
        /// </summary>
        public ArrayList GetRoutes()
        {
            ArrayList rtn = new ArrayList();
            Route route = null;

            SerialPort.Open();
            try
            {
                // Reading RouteCount sends the request and consumes the count reply, so it has to
                // come after Open and before the first acknowledgement.
                _totalRecords = RouteCount;
                _processedRecords = 1;
                while (_processedRecords <= _totalRecords)
                {
                    byte cmd = 0;
                    // The first acknowledgement names PidRecords, answering the count packet;
                    // later ones name the route-waypoint id.
                    if (_processedRecords == 1)
                    {
                        cmd = PidRecords;
                    }
                    else
                    {
                        cmd = PidRteWayptHeader;
                    }

                    //one of these will be in the response
                    byte[] response = GetNextRecord(cmd, PidRecords);
                    // GetNextRecord waited for at least PidRecords (27) bytes. That is the length
                    // of an unstuffed route header: 3 head bytes, 21 data bytes, checksum, DLE and
                    // ETX. A waypoint packet is 66 bytes (3 + 60 + 3), so any reply that is not a
                    // header and came back shorter is topped up to 66 bytes before parsing.
                    if (response[1] != PidRteHeader && response.Length < 66)
                    {
                        byte[] rest = GetResponse(66 - response.Length);
                        byte[] whole = new byte[response.Length + rest.Length];
                        response.CopyTo(whole, 0);
                        rest.CopyTo(whole, response.Length);
                        response = whole;
                    }
                    // The packet id at index 1 decides the kind of record. A waypoint is added to
                    // the Route from the most recent header, so this depends on a header having
                    // arrived first.
                    if (response[1] == PidRteHeader)
                    {
                        route = InterpretRoute(response);
                        rtn.Add(route);
                    }
                    else
                    {
                        route.Waypoints.Add(InterpretWaypoint(response));
                    }
                    _processedRecords++;
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept, so callers see an ApplicationException whatever went
                // wrong; the finally block still closes the port.
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                SerialPort.Close();
            }
            return rtn;
        }

        /// <summary>
        /// Same flow as GetRoutes, but for the standalone waypoint list. WaypointCount gives the
        /// number of records, and each pass acknowledges and then reads one waypoint packet of at
        /// least 66 bytes (3 head bytes, 60 data bytes, checksum, DLE, ETX).
        /// </summary>
        public ArrayList GetWaypoints()
        {
            ArrayList rtn = new ArrayList();

            SerialPort.Open();
            try
            {
                _totalRecords = WaypointCount;
                _processedRecords = 1;

                while (_processedRecords <= _totalRecords)
                {
                    byte cmd = 0;
                    // The first acknowledgement answers the count packet with PidRecords; later
                    // ones name PidWptData.
                    if (_processedRecords == 1)
                    {
                        cmd = PidRecords;
                    }
                    else
                    {
                        cmd = PidWptData;
                    }

                    byte[] response = GetNextRecord(cmd, 66);
                    Waypoint waypoint = InterpretWaypoint(response);
                    rtn.Add(waypoint);
                    _processedRecords++;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                SerialPort.Close();
            }

            return rtn;
        }

        /// <summary>
        /// Sends an 8-byte acknowledgement naming the packet being answered, raises progress, then
        /// returns at least count bytes of the reply. Example for command 0x1b: the checksummed
        /// bytes sum to 0x06 + 0x02 + 0x1b + 0x00 = 0x23, so cmd[5] is 0x100 − 0x23 = 0xDD.
        /// </summary>
        byte[] GetNextRecord(byte command, int count)
        {
            //<DLE><PkID = Ack Byte><data size = 2><PID>< 00 for next record >< Checksum ><DLE><ETX>
            //0x 10 06 02 0B 00 XX 10 03 - next record
            byte[] cmd = new byte[8];
            //DLE
            cmd[0] = DLE;
            //PkID
            cmd[1] = PidAckByte;
            //data size
            cmd[2] = 0x02;
            //PID. If PidRecords requesting copy of last command.  Otherwise next command
            cmd[3] = command;
            //zero
            cmd[4] = 0x00;
            //chksum
            cmd[5] = CalcCheckSum(cmd);
            //DLE
            cmd[6] = DLE;
            //ETx
            cmd[7] = ETX;

            SerialPort.Write(cmd);
            //fire event
            if (_progressEvent != null)
            {
                // Progress is raised before the reply is read, while _processedRecords still
                // numbers the record being fetched.
                _progressEvent(this, new ProgressEventArgs(_totalRecords, _processedRecords));
            }
            return GetResponse(count);
        }

        /// <summary>
        /// In a route header, byte 3 is the route number and bytes 4 to 23 hold the 20-byte name,
        /// which is cut at the first NUL.
        /// </summary>
        Route InterpretRoute(byte[] arInput)
        {
            Route rte = new Route();
            string s = ByteArrayToString(arInput);
            rte.Number = arInput[3];
            rte.Name = StripNulls(s.Substring(4, 20));
            return rte;
        }

        /// <summary>
        /// Reads the layout that SendWaypoint writes. The code is at bytes 3–8, followed by
        /// latitude and longitude as 4-byte semicircle values from byte 9. Four bytes are then
        /// skipped, and the 40-byte name and the icon byte follow.
        /// </summary>
        Waypoint InterpretWaypoint(byte[] arInput)
        {
            Waypoint wpt = new Waypoint();
            string s = ByteArrayToString(arInput);
            wpt.Code = StripNulls(s.Substring(3, 6)).TrimEnd();
            // GarminToDegrees moves i past each value, including any DLE it skipped, so every
            // stuffed DLE in the coordinates shifts the name by one. Without stuffing, the name
            // starts at 9 + 4 + 4 + 4 = 21.
            int i = 9;
            wpt.Latitude = GarminToDegrees(arInput, ref i);
            wpt.Longitude = GarminToDegrees(arInput, ref i);
            //also four skipped zeros later
            i = i + 4;
            // Code and name are sent padded with spaces; the padding is not part of them.
            wpt.Name = StripNulls(s.Substring(i, 40)).TrimEnd();
            //icon follows the 40 character name
            wpt.IconType = arInput[i + 40];
            return wpt;
        }


        /// <summary>
        /// Uploads routes. The announced total is one header plus the waypoints of each route: for
        /// example, two routes with 3 and 5 waypoints give 10 records, and 11 is passed to
        /// RouteCount's setter. Each route then goes out header first, and SendTransferComplete
        /// closes the upload.
        /// </summary>
        public void SendRoutes(ArrayList routes)
        {

            SerialPort.Open();
            try
            {
                _totalRecords = 0;
                foreach (Route rte in routes)
                {
                    _totalRecords += 1 + rte.Waypoints.Count;
                }
                RouteCount = _totalRecords + 1; //after sendRecordCount
                // Upload progress starts at zero and is bumped after each record is sent, whereas
                // the download loops start at one.
                _processedRecords = 0;

                foreach (Route rte in routes)
                {
                    SendRoute(rte);
                }
                SendTransferComplete();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                SerialPort.Close();
            }
        }

        /// <summary>
        /// Builds the route header packet: DLE, id, size, the number at byte 3, the name at bytes
        /// 4–23, the checksum at 24, then DLE and ETX. Each waypoint of the route is then sent.
        /// Every reply is read and discarded without its contents being checked.
        /// </summary>
        void SendRoute(Route gpsRoute)
        {
            byte[] rteCmd = new byte[27];
            rteCmd[0] = DLE;
            rteCmd[1] = PidRteHeader;
            // Route header size byte is 0x15 (21): a 1-byte number and 20 name bytes, as
            // InterpretRoute reads them.
            rteCmd[2] = 0x15;
            int i = 3;
            byte[] result;
            // Only one byte is written, so route numbers above 255 lose their high byte.
            rteCmd[i] = (byte)gpsRoute.Number;
            i++;
            // The name is cut to 19 characters so a NUL always fits after it. For example, HOME
            // fills bytes 4–7, byte 8 becomes 0x00, and bytes 9–23 become spaces.
            result = StringToByteArray(gpsRoute.Name.Length > 19 ? gpsRoute.Name.Substring(0, 19) : gpsRoute.Name);
            result.CopyTo(rteCmd, i);
            i += result.Length;
            rteCmd[i] = 0x00;
            i++;
            for (; i < 24; i++)
            {
                //fill out 20 as blanks
                rteCmd[i] = 0x20;
            }
            // CalcCheckSum covers bytes 1 to 23, because the buffer length 27 minus 3 stops before
            // byte 24. A checksum equal to DLE is doubled: the array grows to 28 and a second DLE
            // follows it, which shifts the closing DLE and ETX by one.
            rteCmd[i] = CalcCheckSum(rteCmd);
            if (rteCmd[i] == DLE)
            {
                Array.Resize(ref rteCmd, rteCmd.Length + 1);
                i++;
                rteCmd[i] = DLE;
            }
            i++;
            rteCmd[i] = DLE;
            i++;
            rteCmd[i] = ETX;

            SerialPort.Write(rteCmd);
            //toss response
            GetResponse(8);
            //fire event
            if (_progressEvent != null)
            {
                // The counter only advances while a handler is attached, because the increment
                // sits inside the null check.
                _processedRecords++;
                _progressEvent(this, new ProgressEventArgs(_totalRecords, _processedRecords));
            }

            foreach (Waypoint gpsWpt in gpsRoute.Waypoints)
            {
                // Marking the waypoint as a route waypoint changes the caller's object and makes
                // SendWaypoint use the route-waypoint packet id.
                gpsWpt.Type = Waypoint.GarminWaypointType.Route;
                SendWaypoint(gpsWpt);
            }
        }

        /// <summary>
        /// Uploads standalone waypoints. It announces the list count plus one, sends each waypoint
        /// with the packet id its Type selects, and then sends transfer-complete; the port is
        /// closed whether or not this succeeds.
        /// </summary>
        public void SendWaypoints(ArrayList waypoints)
        {
            SerialPort.Open();
            try
            {
                _totalRecords = waypoints.Count;
                WaypointCount = _totalRecords + 1; //after sendRecordCount
                _processedRecords = 0;
                foreach (Waypoint gpsWpt in waypoints)
                {
                    SendWaypoint(gpsWpt);
                }
                SendTransferComplete();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                SerialPort.Close();
            }
        }

        /// <summary>
        /// After the 3-byte head come 60 data bytes: 6 code, 4 latitude, 4 longitude, 4 zeros, 40
        /// name, the icon and 0x00. The checksum follows at byte 63, with DLE and ETX at 64 and 65.
        /// The 76-byte buffer has room for a doubled checksum. CalcCheckSum sums bytes 1 to 72
        /// here, but the zero tail adds nothing.
        /// </summary>
        void SendWaypoint(Waypoint waypoint)
        {
            byte[] wptCmd = new byte[76];
            wptCmd[0] = DLE;
            if (waypoint.Type == Waypoint.GarminWaypointType.Route)
            {
                wptCmd[1] = PidRteWptData;
            }
            else
            {
                wptCmd[1] = PidWptData;
            }
            wptCmd[2] = 0x3c;
            int i = 3;
            byte[] result;

            // The code is padded to six characters but not shortened, so a longer code pushes
            // every later field along.
            result = StringToByteArray(waypoint.Code.PadRight(6, ' '));
            result.CopyTo(wptCmd, i);
            i += result.Length;
            // Degrees become signed 32-bit semicircles, the inverse of GarminToDegrees: 90 gives
            // 90 / 180 × 2^31 = 2^30 = 0x40000000. BitConverter writes in machine byte order,
            // which is low byte first on little-endian hardware and is the order GarminToDegrees
            // reads.
            result = BitConverter.GetBytes((int)((waypoint.Latitude / 180) * Math.Pow(2, 31)));
            result.CopyTo(wptCmd, i);
            i += result.Length;

            result = BitConverter.GetBytes((int)((waypoint.Longitude / 180) * Math.Pow(2, 31)));
            result.CopyTo(wptCmd, i);
            i += result.Length;

            //four 0x00's
            for (int j = 0; j < 4; j++)
            {
                wptCmd[i] = 0x00;
                i++;
            }
            // Padding and then cutting makes the name exactly 40 bytes whatever its length.
            result = StringToByteArray(waypoint.Name.PadRight(40, ' ').Substring(0, 40));
            result.CopyTo(wptCmd, i);
            i += result.Length;
            // Only the first byte from BitConverter is kept, which is the low byte on
            // little-endian machines.
            wptCmd[i] = BitConverter.GetBytes(waypoint.IconType)[0];
            i++;
            wptCmd[i] = 0x00;
            i++;
            // A checksum equal to DLE is doubled in place without resizing, since the buffer
            // already has spare bytes.
            wptCmd[i] = CalcCheckSum(wptCmd);
            if (wptCmd[i] == DLE)
            {
                i++;
                wptCmd[i] = DLE;
            }
            i++;
            wptCmd[i] = DLE;
            i++;
            wptCmd[i] = ETX;

            SerialPort.Write(wptCmd);
            //toss response
            GetResponse(8);
            //fire event
            if (_progressEvent != null)
            {
                _processedRecords++;
                _progressEvent(this, new ProgressEventArgs(_totalRecords, _processedRecords));
            }
        }

        //<DLE><PkID = PidCommandData><data size = 2><PID><zero><0xXx><Checksum><DLE><ETX>             
        int RouteCount
        {
            // Sends command 0x04 in a PidCommandData packet and reads at least 16 bytes, which is
            // two unstuffed 8-byte packets. Bytes 11 and 12 are taken as the low and high byte of
            // the count, so 0x2C and 0x01 give 256 × 1 + 44 = 300.
            get
            {
                //Type=Outgoing
                //<10><0a><02><04><00><0xXX><chksum><10><03>;
                byte[] cmdBytes = new byte[8];
                cmdBytes[0] = DLE;
                cmdBytes[1] = PidCommandData;
                cmdBytes[2] = 0x02;
                cmdBytes[3] = 0x04;
                cmdBytes[4] = 0x00;
                cmdBytes[5] = CalcCheckSum(cmdBytes);
                cmdBytes[6] = DLE;
                cmdBytes[7] = ETX;

                SerialPort.Write(cmdBytes);

                //Type = Incoming
                //<10><20><XX><XX><XX><chksum><10><03>                                                                            
                byte[] response = GetResponse(16);
                return (256 * response[12]) + response[11];
            }
            // Setting the property announces a count to the device; nothing is stored.
            set
            {
                SendRecordCount(value);
            }
        }

        int WaypointCount
        {
            // Same exchange as RouteCount, but with command 0x07.
            get
            {
                //Type=Outgoing
                //<10><0a><02><07><00><0xXX><chksum><10><03>;
                byte[] cmdBytes = new byte[8];
                cmdBytes[0] = DLE;
                cmdBytes[1] = PidCommandData;
                cmdBytes[2] = 0x02;
                cmdBytes[3] = 0x07;
                cmdBytes[4] = 0x00;
                cmdBytes[5] = CalcCheckSum(cmdBytes);
                cmdBytes[6] = DLE;
                cmdBytes[7] = ETX;
                SerialPort.Write(cmdBytes);
                //Type = Incoming
                //<10><20><XX><XX><XX><chksum><10><03>                                                                            
                byte[] response = GetResponse(16);
                return (256 * response[12]) + response[11];
            }
            set
            {
                SendRecordCount(value);
            }
        }

        /// <summary>
        /// All four bytes of the count are copied into bytes 3–6, and then 5 and 6 are overwritten
        /// by the checksum and DLE, so only the low 16 bits go out. For example, 301 is sent as
        /// 0x2D 0x01. The checksum is computed after the copy, so it covers the count bytes.
        /// </summary>
        void SendRecordCount(int recordCount)
        {
            byte[] cmd = new byte[8];
            cmd[0] = DLE;
            cmd[1] = PidRecords;
            cmd[2] = 0x02;
            cmd[3] = 0x00;
            cmd[4] = 0x00;
            byte[] byteRecordCount = BitConverter.GetBytes(recordCount);
            byteRecordCount.CopyTo(cmd, 3);
            cmd[5] = CalcCheckSum(cmd);
            cmd[6] = DLE;
            cmd[7] = ETX;

            SerialPort.Write(cmd);
            //toss response
            GetResponse(8);
        }

        /// <summary>
        /// Ends an upload with a PidXferCmplt packet carrying 0x06 0x00, then reads and discards
        /// the reply. CalcCheckSum gives 0x100 − (0x0C + 0x02 + 0x06) = 0xEC.
        /// </summary>
        void SendTransferComplete()
        {
            //Type=Outgoing
            //<10><0c><02><06><00><06><10><03>;
            byte[] cmdBytes = new byte[8];
            cmdBytes[0] = DLE;
            cmdBytes[1] = PidXferCmplt;
            cmdBytes[2] = 0x02;
            cmdBytes[3] = 0x06;
            cmdBytes[4] = 0x00;
            cmdBytes[5] = CalcCheckSum(cmdBytes);
            cmdBytes[6] = DLE;
            cmdBytes[7] = ETX;

            SerialPort.Write(cmdBytes);

            //Type = Incoming
            GetResponse(8);
        }

        byte CalcCheckSum(byte[] data)
        {
            // Sums every byte from the packet id up to the checksum slot (the packets built here
            // hold no stuffed DLE), and returns the two's complement so the bytes plus checksum
            // total 0 mod 256.
            int sum = 0;
            //we start after the DLE and end 3 bytes from end 
            for (int i = 1; i < (data.Length - 3); i++)
            {
                //add the value;
                sum += data[i];

                //keep in one byte
                if (sum > (Math.Pow(2, 8) - 1))
                {
                    // Each byte is at most 255, so the running sum stays below 512 and one
                    // subtraction of 256 brings it back into 0–255.
                    sum -= (int)Math.Pow(2, 8);
                }
            }

            // A zero sum returns 0 directly; otherwise the result is 256 minus the sum, so a sum
            // of 200 gives 56.
            if (sum == 0)
            {
                return 0x00;
            }
            else
            {
                return (byte)(0x0100 - sum);
            }
        }

        /// <summary>
        /// Polls SerialPort.Read and appends every non-null chunk until at least responseLength
        /// bytes have gathered. The result can be longer than requested, and the extra bytes stay
        /// in it. The five seconds count from the start of the call, not from the last chunk, and
        /// when they run out an ApplicationException is thrown.
        /// </summary>
        byte[] GetResponse(int responseLength)
        {
            byte[] response = null;
            DateTime startTime = DateTime.Now;
            while (DateTime.Now < startTime.AddSeconds(5))
            {
                byte[] buffer = SerialPort.Read();
                if (buffer != null)
                {
                    if (response == null)
                    {
                        response = buffer;
                    }
                    else
                    {
                        byte[] newResponse = new byte[response.Length + buffer.Length];
                        response.CopyTo(newResponse, 0);
                        buffer.CopyTo(newResponse, response.Length);
                        response = newResponse;
                    }
                    if (response.Length >= responseLength)
                    {
                        return response;
                    }
                }
            }
            throw new ApplicationException("No response from GPS");

        }

        /// <summary>
        /// Reads a 32-bit semicircle value low byte first from start; when a byte is DLE it is
        /// skipped and the byte after it is taken. Values above 2^31 − 1 are made negative by
        /// subtracting 2^32, so bytes 00 00 00 C0 give −2^30, which is −90 degrees. On return,
        /// start points past every byte consumed, skipped DLEs included.
        /// </summary>
        double GarminToDegrees(byte[] arData, ref int start)
        {
            int i = 1;
            int j = start;
            double m = 1;
            double rtn = 0;
            for (i = 1; i <= 4; i++)
            {
                if (arData[j] == DLE)
                {
                    j++;
                }
                rtn = rtn + (arData[j] * m);
                j++;
                m = m * 256;
            }
            if (rtn > 2147483647)
            {
                //no unsigned values - adjust down to it's expected negative value  - would be more elegant to us an unsigned bitConverter
                rtn = rtn - 4294967296;
            }
            start = j;
            return rtn * 180 / (Math.Pow(2, 31));
        }

        /// <summary>
        /// Keeps the text before the first NUL. A leading NUL gives an empty string, and a string
        /// with no NUL comes back unchanged.
        /// </summary>
        string StripNulls(string value)
        {
            int i = value.IndexOf("\0");
            if (i == 0)
            {
                return string.Empty;
            }
            else if (i > 0)
            {
                return value.Substring(0, i);
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Keeps the low 8 bits of each char, one byte per char, so characters above 0xFF do not
        /// survive.
        /// </summary>
        private static byte[] StringToByteArray(string s)
        {
            byte[] rtn = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                rtn[i] = (byte)s[i];
            }
            return rtn;
        }

        /// <summary>
        /// Maps each byte to the char with the same code, so string offsets match byte offsets for
        /// the Substring calls in InterpretRoute and InterpretWaypoint.
        /// </summary>
        private static string ByteArrayToString(byte[] source)
        {
            StringBuilder sb = new StringBuilder(source.Length);
            foreach (byte b in source)
            {
                sb.Append((char)b);
            }
            return sb.ToString();
        }

    }
}
