/*
 * Records a one-sample-per-second log of the parent form's meter voltage and current on a
 * background thread, adds up running capacity and energy totals, and redraws a chart on the UI
 * thread after each sample. StartRecord sets the thresholds, clears the data and sets the status
 * to Waiting. The thread moves to Running once current rises past the start threshold. It stops on
 * timeout, on device disconnect, or when current stays below the stop threshold for the cut-off
 * delay. StopRecord sets the status to Stopped and raises a flag that the thread uses to zero its
 * totals. Records can be saved to and loaded from a binary file, or exported as CSV.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace MiriLia
{
    class OnlineRecord
    {
        /// <summary>
        /// Explicit offsets fix the four floats at bytes 0, 4, 8 and 12, so one sample fills the 16
        /// bytes that SaveRecordTo writes and LoadRecord reads back per sample.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct DataPointStruct
        {
            [FieldOffset(0)]
            public float Voltage;
            [FieldOffset(4)]
            public float Current;
            [FieldOffset(8)]
            public float Capacity;
            [FieldOffset(12)]
            public float Energy;
        }

        private Chart ChartForOutput;

        /// <summary>
        /// Holds one boxed DataPointStruct per recorded second, so a list index is also the elapsed
        /// time in seconds. The recording thread adds to it, and ShowChart reads it through Invoke.
        /// </summary>
        ArrayList DataPoints = new ArrayList();

        /// <summary>
        /// Moves None to Waiting in StartRecord, Waiting to Running on the thread when the start
        /// current is reached, and to Stopped in StopRecord.
        /// </summary>
        MainForm.OnlineRecordStatus DetailedStatus = MainForm.OnlineRecordStatus.None;

        private Thread MainThread;

        private MainForm ParentForm;

        /// <summary>
        /// Set by StopRecord. While it is set, the thread takes no sample. At the end of that pass
        /// the thread clears it and zeroes the Capacity and Energy totals.
        /// </summary>
        private bool StoppedFlag = false;

        /// <summary>
        /// StartRecord stores both thresholds as its arguments divided by 1000, so an argument of
        /// 50 becomes 0.05 in the unit of USBMeterData.Current.
        /// </summary>
        private double StartCurrent;        // 起始电流
        private double StopCurrent;         // 停止电流
        /// <summary>
        /// Counted in low-current samples. After a reset to D, the record stops on the (D+1)th low
        /// sample in a row: with D = 3, the countdown goes 3, 2, 1, 0 and stops on the fourth.
        /// </summary>
        private int LowCurrentCutoffDelay;  // 电流低于阈值后断电延迟
        /// <summary>
        /// In hours. The thread stops once DataPoints.Count exceeds Timeout * 3600, so 2 allows up
        /// to 7200 samples.
        /// </summary>
        private int Timeout;                // 超时
        /// <summary>
        /// The drawing stride set by ShowChart. GetCalibratedIndex uses it, so it is only
        /// meaningful after a chart has been drawn.
        /// </summary>
        private int ChartPrintOptimizeFactor;

        public OnlineRecord(Chart outputChart, MainForm parent)
        {
            ChartForOutput = outputChart;
            ParentForm = parent;

            // The thread starts here and only sleeps in 10 ms steps until StartRecord puts the
            // status in Waiting.
            MainThread = new Thread(this.OnlineRecordMainThread);
            MainThread.Start();
        }

        /// <summary>
        /// Rebuilds every series from the whole DataPoints list on each call, so it must run on the
        /// UI thread. Both callers use Invoke. An empty list returns before the chart is touched.
        /// </summary>
        private void ShowChart()
        {
            double MaxVoltage = 0;
            double MaxCurrent = 0;
            double MinVoltage = 200;
            double MinCurrent = 200;
            int TotalSeconds = 0;
            int TotalNum = DataPoints.Count;
            int i;
            if (TotalNum == 0) return;

            // Sample i is drawn at this fixed base time plus i seconds, so the X axis reads as
            // time since the first sample.
            DateTime pointTime = new DateTime(2013, 4, 1, 0, 0, 0);

            ChartForOutput.Series["电压"].Points.Clear();
            ChartForOutput.Series["电流"].Points.Clear();
            ChartForOutput.Series["能量占比"].Points.Clear();

            ChartForOutput.Series["电压"].XValueType = ChartValueType.DateTime;
            ChartForOutput.Series["电流"].XValueType = ChartValueType.DateTime;
            ChartForOutput.Series["能量占比"].XValueType = ChartValueType.DateTime;

            // Thins the drawing to about 10000 points. For 9999 samples the factor is 1 and every
            // sample is drawn. For 25000 samples it is 3, so indexes 0, 3, …, 24999 are drawn,
            // about 8334 points.
            ChartPrintOptimizeFactor = (TotalNum / 10000) + 1;

            for (i = 0; i < TotalNum; i++)
            {
                DataPointStruct box = (DataPointStruct)DataPoints[i];
                if (MaxVoltage < box.Voltage) MaxVoltage = box.Voltage;
                if (MaxCurrent < box.Current) MaxCurrent = box.Current;

                if (MinVoltage > box.Voltage) MinVoltage = box.Voltage;
                if (MinCurrent > box.Current) MinCurrent = box.Current;

                TotalSeconds++;

                // The last sample is always added, so the curve reaches the end even when the
                // count is not a multiple of the factor.
                if ((i % ChartPrintOptimizeFactor == 0) || (i == TotalNum - 1))
                {
                    ChartForOutput.Series["电压"].Points.AddXY(pointTime, box.Voltage);
                    ChartForOutput.Series["电流"].Points.AddXY(pointTime, box.Current);
                }
                pointTime = pointTime.AddSeconds(1);
            }

            ParentForm.UpdateRecordMetaDataInvokeRequired(
                1,
                TotalNum
                );

            // Capacity and Energy are cumulative, so the last sample carries the totals for the
            // whole record.
            ParentForm.UpdateRecordSummaryDataInvokeRequired(
                    ((DataPointStruct)DataPoints[TotalNum - 1]).Capacity,
                    ((DataPointStruct)DataPoints[TotalNum - 1]).Energy,
                    TotalNum - 1
                );

            // 调整坐标轴显示
            MaxVoltage = ((int)(MaxVoltage / 0.1) + 1) * 0.1;
            // Maximums round up to the next 0.1 step and minimums truncate down. For example, a
            // maximum of 5.13 becomes 5.2 and a minimum of 4.87 becomes 4.8.
            MaxCurrent = ((int)(MaxCurrent / 0.1) + 1) * 0.1;
            MinVoltage = ((int)(MinVoltage / 0.1)) * 0.1;
            MinCurrent = ((int)(MinCurrent / 0.1)) * 0.1;
            // Each Y axis gets five gridline steps. A 4.8–5.2 voltage range gives a step of 0.08.
            double interval1 = (MaxVoltage - MinVoltage) / 5;
            double interval2 = (MaxCurrent - MinCurrent) / 5;

            ChartForOutput.ChartAreas[0].AxisY.Maximum = MaxVoltage;
            ChartForOutput.ChartAreas[0].AxisY2.Maximum = MaxCurrent;
            ChartForOutput.ChartAreas[0].AxisY.Minimum = MinVoltage;
            ChartForOutput.ChartAreas[0].AxisY2.Minimum = MinCurrent;
            ChartForOutput.ChartAreas[0].AxisY.Interval = interval1;
            ChartForOutput.ChartAreas[0].AxisY2.Interval = interval2;
            ChartForOutput.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Seconds;
            // Integer division splits the time axis into about five parts. An hour of samples
            // (3600) gives a gridline every 720 s.
            ChartForOutput.ChartAreas[0].AxisX.Interval = TotalSeconds / 5;
            ChartForOutput.ChartAreas[0].AxisX.IsMarginVisible = false;

            // This second pass needs the rounded voltage range from above. Each point's share of
            // the final energy is mapped into that range: with a range of 4.8 to 5.2, a share of
            // 0.5 is drawn at 5.0.
            pointTime = new DateTime(2013, 4, 1, 0, 0, 0);

            for (i = 0; i < TotalNum; i++)
            {
                if ((i % ChartPrintOptimizeFactor == 0) || (i == TotalNum - 1)) {
                    double EnergyPec = ((DataPointStruct)DataPoints[i]).Energy / ((DataPointStruct)DataPoints[DataPoints.Count - 1]).Energy;
                    ChartForOutput.Series["能量占比"].Points.AddXY(pointTime, (EnergyPec * (MaxVoltage - MinVoltage) + MinVoltage));
                }
                pointTime = pointTime.AddSeconds(1);
            }

            // Records up to 86400 samples (one day) are labelled with clock time only. Longer ones
            // get the day field as well.
            if (TotalSeconds <= 3600 * 24)
            {
                ChartForOutput.ChartAreas[0].AxisX.LabelStyle.Format = "HH:mm:ss";
            }
            else
            {
                ChartForOutput.ChartAreas[0].AxisX.LabelStyle.Format = "dd HH:mm";
            }

            ParentForm.IsChartPrintedByOnlineRecord = true;
            ParentForm.RecordOpen = true;
        }

        /// <summary>
        /// The loop never exits. A Running pass checks the stop conditions, then takes a sample,
        /// waits for the clock second to change, redraws, and only then adds to the totals. So each
        /// stored sample's Capacity and Energy cover the samples before it. At a steady current of
        /// 1.0, sample 0 holds 0 and sample 1 holds 1/3600.
        /// </summary>
        private void OnlineRecordMainThread()
        {
            DataPointStruct box;
            box.Voltage = 0;
            box.Current = 0;
            box.Capacity = 0;
            box.Energy = 0;

            // Only the seconds field is compared, so the wait ends at the next change of the
            // wall-clock second. The first wait can therefore be shorter than a full second.
            int prevSecond = DateTime.Now.Second;

            int LowCurrentCutoffCountdown = LowCurrentCutoffDelay;

            while (true)
            {
                if (DetailedStatus == MainForm.OnlineRecordStatus.Running)
                {
                    // After StopRecord, StoppedFlag is set, so this pass takes no sample. The
                    // status is now Stopped, so later passes just sleep.
                    if ((DataPoints.Count > Timeout * 3600) || (!ParentForm.DeviceConnected))
                    {
                        StopRecord();
                        ParentForm.MainForm_StopRecord_Routine();
                    }
                    else
                    {
                        // The 0.001 margin means that with a stop current of 0.05, only readings
                        // below 0.049 count as low.
                        if (ParentForm.USBMeterData.Current < StopCurrent - 0.001)
                        {
                            if (LowCurrentCutoffCountdown <= 0)
                            {
                                StopRecord();
                                LowCurrentCutoffCountdown = LowCurrentCutoffDelay;    // Reset cut-off delay
                                ParentForm.MainForm_StopRecord_Routine();
                            }
                            else
                            {
                                LowCurrentCutoffCountdown--;
                            }
                        }
                        else
                        {
                            LowCurrentCutoffCountdown = LowCurrentCutoffDelay;    // Reset cut-off delay
                        }
                    
                        if (!StoppedFlag)
                        {
                            box.Voltage = ParentForm.USBMeterData.Voltage;
                            box.Current = ParentForm.USBMeterData.Current;
                            // ArrayList.Add boxes a copy of the struct, so the later += on box
                            // does not change entries already stored.
                            DataPoints.Add(box);
                            while (prevSecond == DateTime.Now.Second)
                            {
                                Thread.Sleep(10);
                            }
                            prevSecond = DateTime.Now.Second;

                            MethodInvoker showChart = delegate
                            {
                                ShowChart();
                            };
                            // Invoke blocks this thread until the UI thread has redrawn the chart.
                            ChartForOutput.Invoke(showChart);

                            // Adds one second of current and power, scaled to per-hour units,
                            // since samples are one second apart.
                            box.Capacity += box.Current / 3600;
                            box.Energy += box.Current * box.Voltage / 3600;
                        }
                    }
                }
                else
                {
                    Thread.Sleep(10);
                }

                // Checked on every pass, after the Running block. With a start current of 0.1, a
                // reading above 0.099 starts the record.
                if (DetailedStatus == MainForm.OnlineRecordStatus.Waiting)
                {
                    if (ParentForm.USBMeterData.Current > StartCurrent - 0.001)
                    {
                        DetailedStatus = MainForm.OnlineRecordStatus.Running;
                        ParentForm.UpdateOnlineRecordStatus(DetailedStatus);
                        // The pacing restarts here, so the first sample is not followed by a
                        // second one in the same second.
                        prevSecond = DateTime.Now.Second;
                    }
                }
            
                if (StoppedFlag)
                {
                    StoppedFlag = false;
                    box.Capacity = 0;
                    box.Energy = 0;
                }
            }
        }

        /// <summary>
        /// The share, from 0 to 1, of the final sample's cumulative capacity already reached at
        /// index. Index must lie within 0 to Count-1.
        /// </summary>
        public double GetCapacityPercentageAtIndex(int index)
        {
            int TotalNum = DataPoints.Count;
            return ((DataPointStruct)DataPoints[index]).Capacity / ((DataPointStruct)DataPoints[TotalNum - 1]).Capacity;
        }

        public double GetEnergyPercentageAtIndex(int index)
        {
            int TotalNum = DataPoints.Count;
            return ((DataPointStruct)DataPoints[index]).Energy / ((DataPointStruct)DataPoints[TotalNum - 1]).Energy;
        }

        public int GetTimeInSecAtIndex(int index)
        {
            return index;
        }

        /// <summary>
        /// Maps a drawn point back to its sample, clamped to the last sample. With 25001 samples
        /// the factor is 3. The extra final point, chart index 8334, gives 25002 and is clamped to
        /// 25000.
        /// </summary>
        public int GetCalibratedIndex(int chartIndex)
        {
            int index = chartIndex * ChartPrintOptimizeFactor;
            int MaxIndex = DataPoints.Count;
            index = index > MaxIndex - 1 ? MaxIndex - 1 : index;
            return index;
        }

        /// <summary>
        /// Arguments are in thousandths of the current unit. Clearing the data and setting Waiting
        /// hands control to the thread on its next pass.
        /// </summary>
        public void StartRecord(int startCurrent, int stopCurrent, int timeOut, int lowCurrentCutoffDelay)
        {
            ChartForOutput.Series["电压"].Points.Clear();
            ChartForOutput.Series["电流"].Points.Clear();
            ChartForOutput.Series["能量占比"].Points.Clear();

            StartCurrent = startCurrent / 1000.0;
            StopCurrent = stopCurrent / 1000.0;
            LowCurrentCutoffDelay = lowCurrentCutoffDelay;

            Timeout = timeOut;

            DataPoints.Clear();
            DetailedStatus = MainForm.OnlineRecordStatus.Waiting;
            ParentForm.UpdateOnlineRecordStatus(DetailedStatus);
        }

        /// <summary>
        /// The recording thread calls this when a stop condition is met. It is also public for
        /// outside callers.
        /// </summary>
        public void StopRecord()
        {
            DetailedStatus = MainForm.OnlineRecordStatus.Stopped;
            ParentForm.UpdateOnlineRecordStatus(DetailedStatus);
            StoppedFlag = true;
        }

        /// <summary>
        /// Writes the first 16 bytes of each converted sample in list order, then four 0xFF bytes
        /// as an end marker. An empty record produces just the marker. If the file cannot be
        /// created, a message is shown and nothing is written.
        /// </summary>
        public void SaveRecordTo(string filePath)
        {
            // 创建文件 
            FileStream aFile = null;
            try
            {
                aFile = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ParentForm.resourceManager.GetString("ErrorIoccerredDuringCreatingTheFile") + ex.ToString(), ParentForm.resourceManager.GetString("Error"));
                return;
            }
            BinaryWriter Writer = new BinaryWriter(aFile);
            byte[] buffer = new byte[20];
            try
            {
                int DataNum = DataPoints.Count;
                MainForm.ByteStructConverter BSC = new MainForm.ByteStructConverter();
                for (int i = 0; i < DataNum; i++)
                {
                    buffer = BSC.StructToBytes((DataPointStruct)DataPoints[i]);
                    Writer.Write(buffer, 0, 16);
                }
                // LoadRecord stops when it finds these four bytes at the start of a sample.
                buffer[0] = 0xFF; buffer[1] = 0xFF; buffer[2] = 0xFF; buffer[3] = 0xFF;
                Writer.Write(buffer, 0, 4);
                Writer.Close();
                aFile.Close();
            }
            catch (Exception)
            {
                // The handle is freed even when the last flush fails again.
                try { aFile.Close(); } catch { }
                MessageBox.Show(ParentForm.resourceManager.GetString("ErrorIoccerredDuringWritingTheFile"), ParentForm.resourceManager.GetString("Error"));
            }
        }

        /// <summary>
        /// Writes a description line and a header, then one row per sample: elapsed time, then
        /// voltage, current, energy and capacity to four decimals, then the energy and capacity
        /// percentages of the final totals to two decimals.
        /// </summary>
        public void ExportRecordTo(string filePath)
        {
            // 创建文件 
            FileStream aFile = null;
            StreamWriter Writer = null;
            try
            {
                aFile = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
                Writer = new StreamWriter(aFile, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ParentForm.resourceManager.GetString("ErrorIoccerredDuringCreatingTheFile") + ex.ToString(), ParentForm.resourceManager.GetString("Error"));
                return;
            }

            try
            {
                int DataNum = DataPoints.Count;
                string displayLine = null;
                Writer.WriteLine(ParentForm.resourceManager.GetString("ExportCSVDescription"));
                Writer.WriteLine(ParentForm.resourceManager.GetString("ExportCSVHeader"));
                for (int i = 0; i < DataNum; i++)
                {
                    int seconds, minutes, hours, days;
                    // Splits the index, read as seconds, into day and clock parts. For 90061: days
                    // = 1, hours = 25 − 24 = 1, minutes = 1501 − 60 − 1440 = 1, seconds = 1. The
                    // result is "1" + DayUnit + "01:01:01".
                    seconds = i % 60;
                    days = i / (3600 * 24);
                    hours = i / 3600 - days * 24;
                    minutes = i / 60 - hours * 60 - days * 1440;
                    displayLine = string.Format("{0}", days) + ParentForm.resourceManager.GetString("DayUnit") + string.Format("{0:00}:{1:00}:{2:00},", hours, minutes, seconds);
                    Writer.WriteLine(displayLine + string.Format("{0:0.0000},{1:0.0000},{2:0.0000},{3:0.0000},{4:0.00},{5:0.00}",
                        ((DataPointStruct)DataPoints[i]).Voltage,
                        ((DataPointStruct)DataPoints[i]).Current,
                        ((DataPointStruct)DataPoints[i]).Energy,
                        ((DataPointStruct)DataPoints[i]).Capacity,
                        GetEnergyPercentageAtIndex(i) * 100,
                        GetCapacityPercentageAtIndex(i) * 100
                        ));
                }
                Writer.Close();
                aFile.Close();
            }
            catch (Exception)
            {
                // The handle is freed even when the last flush fails again.
                try { aFile.Close(); } catch { }
                MessageBox.Show(ParentForm.resourceManager.GetString("ErrorIoccerredDuringWritingTheFile"), ParentForm.resourceManager.GetString("Error"));
            }
        }

        /// <summary>
        /// Replaces the current data with the samples in the file and then redraws through Invoke.
        /// If the file cannot be opened, the existing data is kept.
        /// </summary>
        public void LoadRecord(string filePath)
        {
            FileStream aFile = null;
            try
            {
                aFile = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            }
            catch (Exception)
            {
                MessageBox.Show(ParentForm.resourceManager.GetString("FileNotExist"));
                return;
            }

            BinaryReader Reader = new BinaryReader(aFile);
            MainForm.ByteStructConverter BSC = new MainForm.ByteStructConverter();
            DataPoints.Clear();
            byte[] buffer = new byte[20];
            
            while (true)
            {
                // The first four bytes of a sample are the voltage slot, which is also where the
                // end marker sits.
                if (Reader.Read(buffer, 0, 4) < 4)
                {
                    break;
                }
                if (buffer[0] == 0xFF && buffer[1] == 0xFF && buffer[2] == 0xFF && buffer[3] == 0xFF)
                {
                    break;
                }
                // Fills bytes 4-15, after the voltage bytes read above. A sample cut short by the
                // end of the file is dropped.
                if (Reader.Read(buffer, 4, 12) < 12)
                {
                    break;
                }
                // The same converter type that SaveRecordTo used turns the 16 buffered bytes back
                // into a sample.
                DataPointStruct box = (DataPointStruct)BSC.BytesToStruct(buffer, typeof(DataPointStruct));
                DataPoints.Add(box);
            }

            Reader.Close();
            aFile.Close();

            MethodInvoker showChart = delegate
            {
                ShowChart();
            };
            ChartForOutput.Invoke(showChart);
        }
    }
}
