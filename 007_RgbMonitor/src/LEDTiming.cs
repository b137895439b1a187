/*
 * Holds speed-indexed timing tables for LED effects as public static arrays and can overwrite them
 * from an XML file. Each table has one row or entry per speed level, and row 0 is the one marked
 * speed 1. SetSpXmlPath stores the file path, then LoadSpeedValFromXml reads the file. sp elements
 * under a caller-chosen element fill the general tables, and fixed element paths fill the DDR_ and
 * SSD_ tables, each group copied in document order into consecutive rows from row 0. A static flag
 * makes later loads return at once unless a reload is requested, and the loader never writes the
 * Mode_ tables or SSD_WaveTiming.
 */
using System.IO;
using System.Xml;
using System;

namespace RgbMonitor
{
    /// <summary>
    /// Every member is static, so the tables form one process-wide set. Loading assigns into the
    /// existing arrays and never replaces them, so code that took a reference to a table earlier
    /// sees the new values too.
    /// </summary>
    public class LEDTiming
    {
        /// <summary>
        /// Returned both when a load completes and when an earlier load is reused without reading
        /// the file.
        /// </summary>
        internal const uint ERROR_SUCCESS = 0u;
        /// <summary>
        /// Returned for a missing path, a missing file, or any exception caught during the load;
        /// the same value covers all three cases, and only the log line tells them apart.
        /// </summary>
        internal const uint ERROR_INVALID_OPERATION = 4317u;

        /// <summary>
        /// Path of the XML file, set only through SetSpXmlPath. While it is empty,
        /// LoadSpeedValFromXml refuses to run and leaves every table at its built-in values.
        /// </summary>
        private static string spXml = "";

        //  LED Pluse Timing Array (2D)
        public static int[,] PluseTiming = new int[,]{
            //                                          PowerDown, PowerOn
            { 1600,    1600     }, // Speed [1] 3/0
            { 1400,    1400     }, // Speed [2] 3/0
            { 1200,    1200     }, // Speed [3] 3/5
            { 1000,    1000     }, // Speed [4] 3/5
            { 900,     900      }, // Speed [5] 3/5
            { 800,     800      }, // Speed [6] 3/5
            { 700,     700      }, // Speed [7] 3/5
            { 600,     600      }, // Speed [8] 3/5
            { 500,     500      }, // Speed [9] 3/5
            { 400,     400      }  // Speed [10] 3/5
        };
        //  LED Flash Timing Array (2D)
        public static int[,] FlashTiming = new int[,]{
            //                                          ON      OFF     PAUSE
            {  100,    200,    2400    }, // Speed [1] 0/4
            {  100,    200,    2200    }, // Speed [2] 0/4
            {  100,    200,    2000    }, // Speed [3] 0/4
            {  100,    200,    1800    }, // Speed [4] 1/4
            {  100,    200,    1600    }, // Speed [5] 1/4
            {  100,    200,    1400    }, // Speed [6] 1/4
            {  90,     135,    360     }, // Speed [7] 1/4
            {  80,     120,    320     }, // Speed [8] 1/4
            {  70,     105,    280     }, // Speed [9] 1/4
            {  60,     90,     240     }  // Speed [10] 1/4
        };
        //  LED Double Flash Timing Array (2D)
        public static int[,] DFlashTiming = new int[,]{
            //                                          ON      OFF     PAUSE
            {  100,    200,    2600    }, // Speed [1] 0/6
            {  100,    200,    2400    }, // Speed [2] 0/6
            {  100,    200,    2200    }, // Speed [3] 0/6
            {  100,    200,    2000    }, // Speed [4] 2/5
            {  100,    200,    1800    }, // Speed [5] 2/5
            {  100,    200,    1600    }, // Speed [6] 2/5
            {  90,     135,    360     }, // Speed [7] 2/5
            {  80,     120,    320     }, // Speed [8] 1/4
            {  70,     105,    280     }, // Speed [9] 1/4
            {  60,     90,     240     }  // Speed [10] 1/4
        };
        //  LED Cycle Timing Array (1D)
        public static int[] CycleTiming = new int[] {
            //      LED Cycle Period (100 ~ 2400)
            2400, 1100, 1000, 900, 800, 700, 400, 300, 200, 100
        };
        //  LED Wave Timing Array (1D)
        public static int[] WaveTiming = new int[] {
            //      LED Wave Period (30 ~ 300)
            // [LL]
            300, 250, 205, 165, 130, 100, 75, 55, 40, 30
        };
        //  LED StarSlide Timing Array (1D)
        public static int[] StarSlideTiming = new int[] {
            //      LED StarSlide Period (10 ~ 230)
            // [LL]
            230, 185, 145, 110, 80, 55, 35, 20, 15, 10
        };
        //  LED Meteor Timing Array (2D)
        public static int[,] MeteorTiming = new int[,]{
            //                                              Period, Col_Skip
            {  280,    1       }, // Speed    1
            {  260,    1       }, // Speed    2
            {  240,    1       }, // Speed    3
            {  220,    2       }, // Speed    4
            {  200,    3       }, // Speed    5
            {  180,    4       }, // Speed    6
            {  35,     6       }, // Speed    7
            {  20,     8       }, // Speed    8
            {  15,     10      }, // Speed    9
            {  10,     11      }  // Speed    10
        };
        //  LED Shaking Timing Array (1D)
        public static int[] ShakingTiming = new int[] {
            //      LED Shaking Period (10 ~ 230)
            // [HH]
            230, 185, 145, 110, 80, 55, 35, 20, 15, 10
        };
        //  LED Explode Timing Array (1D)
        public static int[] ExplodeTiming = new int[] {
            //      LED Explode Period (400 ~ 1800)
            // [LL]
            1800, 1600, 1400, 1200, 1000, 800, 700, 600, 500, 400
        };
        //  LED Recover Timing Array (1D)
        public static int[] RecoverTiming = new int[] {
            //      LED Recover Period (10 ~ 230)
            // [LL]
            230, 185, 145, 110, 80, 55, 35, 20, 15, 10
        };
        //  LED DoubleMeteor Timing Array (2D)
        public static int[,] DoubleMeteorTiming = new int[,]{
            //                                              Period, Col_Skip
            {  150,    2       }, // Speed    1
            {  130,    2       }, // Speed    2
            {  110,    3       }, // Speed    3
            {  90,     3       }, // Speed    4
            {  70,     3       }, // Speed    5
            {  50,     4       }, // Speed    6
            {  35,     10      }, // Speed    7
            {  20,     10      }, // Speed    8
            {  15,     10      }, // Speed    9
            {  10,     11      }  // Speed    10
        };
        //  LED Color_Stack Timing Array (1D)
        public static int[] ColorStackTiming = new int[] {
            //      LED Color_Stack Period (10 ~ 230)
            // [LL]
            230, 185, 145, 110, 80, 55, 35, 20, 15, 10
        };
        //  LED Color_Rain Timing Array (1D)
        public static int[] ColorRainTiming = new int[] {
            //      LED Color_Rain Period (30 ~ 140)
            // [U]
            140, 125, 110, 95, 80, 70, 60, 50, 40, 30
        };
        //  LED Tri_Color Timing Array (1D)
        public static int[] TriColorTiming = new int[] {
            //      LED TriColor Period (10 ~ 140)
            // [HH]
            140, 120, 100, 80, 60, 40, 35, 20, 15, 10
        }; 
        //  LED Pluse Timing Array (2D)
        public static int[,] DDR_PluseTiming = new int[,]{
            //                                          PowerDown, PowerOn
            { 1600,    1600     }, // Speed [1] 3/0
            { 1400,    1400     }, // Speed [2] 3/0
            { 1200,    1200     }, // Speed [3] 3/5
            { 1000,    1000     }, // Speed [4] 3/5
            { 900,     900      }, // Speed [5] 3/5
            { 800,     800      }, // Speed [6] 3/5
            { 700,     700      }, // Speed [7] 3/5
            { 600,     600      }, // Speed [8] 3/5
            { 500,     500      }, // Speed [9] 3/5
            { 400,     400      }  // Speed [10] 3/5
        };
        //  LED Flash Timing Array (2D)
        public static int[,] DDR_FlashTiming = new int[,]{
            //                                          ON      OFF     PAUSE
            {  100,    200,    2400    }, // Speed [1] 0/4
            {  100,    200,    2200    }, // Speed [2] 0/4
            {  100,    200,    2000    }, // Speed [3] 0/4
            {  100,    200,    1800    }, // Speed [4] 1/4
            {  100,    200,    1600    }, // Speed [5] 1/4
            {  100,    200,    1400    }, // Speed [6] 1/4
            {  90,     135,    360     }, // Speed [7] 1/4
            {  80,     120,    320     }, // Speed [8] 1/4
            {  70,     105,    280     }, // Speed [9] 1/4
            {  60,     90,     240     }  // Speed [10] 1/4
        };
        //  LED Double Flash Timing Array (2D)
        public static int[,] DDR_DFlashTiming = new int[,]{
            //                                          ON      OFF     PAUSE
            {  100,    200,    2600    }, // Speed [1] 0/6
            {  100,    200,    2400    }, // Speed [2] 0/6
            {  100,    200,    2200    }, // Speed [3] 0/6
            {  100,    200,    2000    }, // Speed [4] 2/5
            {  100,    200,    1800    }, // Speed [5] 2/5
            {  100,    200,    1600    }, // Speed [6] 2/5
            {  90,     135,    360     }, // Speed [7] 2/5
            {  80,     120,    320     }, // Speed [8] 1/4
            {  70,     105,    280     }, // Speed [9] 1/4
            {  60,     90,     240     }  // Speed [10] 1/4
        };
        //  LED Cycle Timing Array (1D)
        public static int[] DDR_CycleTiming = new int[] {
            //      LED Cycle Period (100 ~ 2400)
            2400, 1100, 1000, 900, 800, 700, 400, 300, 200, 100
        };
        //  LED Meteor Timing Array (2D)
        public static int[,] DDR_MeteorTiming = new int[,]{
            //                                              Period, Col_Skip, Row_Skip
            {  1600,    200,    300    },  // Speed    1
            {  1400,    200,    300    },  // Speed    2
            {  1000,    175,    175    },  // Speed    3
            {  800,     150,    150    },  // Speed    4
            {  200,     50,     50     },  // Speed    5
            {  100,     25,     25     },  // Speed    6
            {  400,     100,    75     },  // Speed    7
            {  200,     50,     50     },  // Speed    8
            {  100,     25,     25     },  // Speed    9
            {  50,      10,     10     }   // Speed    10
        };
        //  LED Wave Timing Array (2D)
        public static int[,] DDR_WaveTiming = new int[,]{
            //                                              Period, Col_Skip, Row_Skip
            {  1600,    100,   1500     },  // Speed    1
            {  1400,    100,   1300     },  // Speed    2
            {  1200,    100,   1100     },  // Speed    3
            {  1000,    100,   900      },  // Speed    4
            {  800,     100,   700      },  // Speed    5
            {  600,     100,   500      },  // Speed    6
            {  400,     100,   300      },  // Speed    7
            {  200,     50,    150      },  // Speed    8
            {  100,     50,    50       },  // Speed    9
            {  50,      10,    40       }   // Speed    10
        };
        //  LED To the Ripple Timing Array (2D)
        public static int[,] DDR_RippleTiming = new int[,]{
            //                                              Period, Col_Skip, Row_Skip
            {  250,     250,    3000    }, // Speed    1
            {  220,     220,    2600    }, // Speed    2
            {  200,     200,    2200    }, // Speed    3
            {  175,     175,    2000    }, // Speed    4
            {  175,     175,    1600    }, // Speed    5
            {  150,     150,    1400    }, // Speed    6
            {  125,     125,    1250    }, // Speed    7
            {  100,     100,    1000    }, // Speed    8
            {  75,      75,     800     }, // Speed    9
            {  50,      50,     600     }  // Speed    10
        };

        //  Add 20160419 for SSD 
        //  LED ACT Timing
        public static int[,] SSD_PluseTiming = new int[,]{
            //                                           PowerDown, PowerOn, PausePeriod
            { 1600,    1600,   100 }, // Speed [1]
            { 1400,    1400,   100 }, // Speed [2]
            { 1200,    1200,   100 }, // Speed [3]
            { 1000,    1000,   100 }, // Speed [4]
            { 900,     900,    100 }, // Speed [5]
            { 800,     800,    100 }, // Speed [6]
            { 700,     700,    100 }, // Speed [7]
            { 600,     600,    100 }, // Speed [8]
            { 500,     500,    100 }, // Speed [9]
            { 400,     400,    100 }  // Speed [10]
        };
        //  LED Flash Timing
        public static int[,] SSD_FlashTiming = new int[,]{
            //                                              ON  OFF PAUSE
            {  100,    100,    2400    }, // Speed [1]
            {  100,    100,    2200    }, // Speed [2]
            {  100,    100,    2000    }, // Speed [3]
            {  100,    100,    1800    }, // Speed [4]
            {  100,    100,    1600    }, // Speed [5]
            {  100,    100,    1400    }, // Speed [6]
            {  100,    100,    1200    }, // Speed [7]
            {  100,    100,    1000    }, // Speed [8]
            {  100,    100,    800     }, // Speed [9]
            {  100,    100,    600     }  // Speed [10]
        };
        //  LED Double Flash Timing
        public static int[,] SSD_DFlashTiming = new int[,]{
            //                                              ON  OFF PAUSE
            {  100,    100,    2600    }, // Speed [1]
            {  100,    100,    2400    }, // Speed [2]
            {  100,    100,    2200    }, // Speed [3]
            {  100,    100,    2000    }, // Speed [4]
            {  100,    100,    1800    }, // Speed [5]
            {  100,    100,    1600    }, // Speed [6]
            {  100,    100,    1400    }, // Speed [7]
            {  100,    100,    1200    }, // Speed [8]
            {  100,    100,    1000    }, // Speed [9]
            {  100,    100,    800     }  // Speed [10] 
        };
        //  LED Cycle Timing
        public static int[,] SSD_CycleTiming = new int[,]{
            //                                              upTime, dwTime
            {  2400,    2200   },     // Speed [1]
            {  1100,    900    },     // Speed [2]
            {  1000,    800    },     // Speed [3]
            {  900,     700    },     // Speed [4]
            {  800,     600    },     // Speed [5]
            {  700,     500    },     // Speed [6]
            {  600,     400    },     // Speed [7]
            {  500,     300    },     // Speed [8]
            {  400,     200    },     // Speed [9]
            {  300,     100    }      // Speed [10]            
        };
        //  LED Wave Timing
        public static int[,] SSD_WaveTiming = new int[,]{
            //                                  Period, Col_Skip, Row_Skip
            {  1600,    100,   1500     },  // Speed    1
            {  1400,    100,   1300     },  // Speed    2
            {  1200,    100,   1100     },  // Speed    3
            {  1000,    100,   900      },  // Speed    4
            {  800,     100,   700      },  // Speed    5
            {  600,     100,   500      },  // Speed    6
            {  400,     100,   300      },  // Speed    7
            {  200,     50,    150      },  // Speed    8
            {  100,     50,    50       },  // Speed    9
            {  50,      10,    40       }   // Speed    10
        };

        //=================================== Mode_F Unique Timing======================================
        //  For TriangleBlink/StepBlink
        public static int[] Mode_A_Timing = new int[] {

            //      SSD_TriangleBlink Period (32 ~ 256)
            240, 176, 150, 128, 101, 64
        };

        //  For SawBlink
        public static int[,] Mode_B_Timing = new int[,]{
            //                                           UpTime, DwTime
            {  204,    704      },     // Speed    1   
            {  172,    544      },     // Speed    2
            {  188,    380      },     // Speed    3   
            {  108,    348      },     // Speed    4
            {  76,     256      },     // Speed    5
            {  44,     128      }      // Speed    6
        };
        //  For SquareBlink/SunSet
        public static int[,] Mode_C_Timing = new int[,]{
            //                                           HighTime, PauseTime
            {  160,    150      },     // Speed    1   
            {  120,    150      },     // Speed    2
            {  80,     150      },     // Speed    3   
            {  60,     150      },     // Speed    4
            {  40,     150      },     // Speed    5
            {  20,     150      }      // Speed    6
        };
        //  For Sun Down
        public static int[,] Mode_D_Timing = new int[,]{
            //                                           Fade2Off, PauseTime
            {  288,    150      },     // Speed    1   
            {  130,    150      },     // Speed    2
            {  100,    150      },     // Speed    3   
            {  80,     150      },     // Speed    4
            {  60,     150      },     // Speed    5
            {  40,     150      }      // Speed    6
        };
        //  For TRI Blink
        public static int[,] Mode_E_Timing = new int[,]{
            //                                           UpTime, DwTime
            {  192,     492      },     // Speed    1   
            {  160,     460      },     // Speed    2
            {  128,     300      },     // Speed    3   
            {  96,      256      },     // Speed    4
            {  64,      192      },     // Speed    5
            {  48,      96       }      // Speed    6
        };
        //  For Half A Step
        public static int[] Mode_F_Timing = new int[] {
            //      SSD_Half_A_Step Period (32 ~ 112)
            112, 96, 80, 64, 48, 32
        };

        //  For Square Waveform
        public static int[] Mode_G_Timing = new int[] {
            //       SSD_Square_Waveform Period (32 ~ 256)
            160, 144, 128, 112, 96, 80
        };

        /// <summary>
        /// Set to true only after every section of a load has run without an exception. Nothing in
        /// this class sets it back to false, so once true it stays true even if a later reload
        /// throws partway.
        /// </summary>
        public static bool bSpXmlLoaded { get; private set; }
        /// <summary>
        /// Only stores the path: it neither checks that the file exists nor clears bSpXmlLoaded.
        /// After one successful load, a new path is read only when LoadSpeedValFromXml is called
        /// with bReload set to true.
        /// </summary>
        public static void SetSpXmlPath(string xmlFullPath)
        {
            //  Full path of sp.xml
            spXml = xmlFullPath;
        }

        /// <summary>
        /// Reads the wtBase attributes of each sp element into the timing tables; szMcuType is
        /// formatted into the XPath of the first fourteen groups and picks the element whose
        /// children feed the general tables. Every failure is logged through LogFile.wrLog and
        /// reported as ERROR_INVALID_OPERATION rather than thrown.
        /// </summary>
        public static uint LoadSpeedValFromXml(string szMcuType, bool bReload = false)
        {
            // Stays ERROR_SUCCESS unless the catch block replaces it.
            uint result = ERROR_SUCCESS;
            // Row cursor shared by all sections. Each section resets it to 0 and advances it only
            // after a row is written, so within a section it equals the number of rows filled so
            // far.
            int idx = 0;
            // Built fresh on every call and dropped on return; only the copied table values
            // outlive the call.
            XmlDocument m_xml = new XmlDocument();

            // Fails before any table is touched when no path has been supplied.
            if (spXml == "" || spXml == null)
            {
                LogFile.wrLog("[warr_72]: Invalid sp.xml path.");
                return ERROR_INVALID_OPERATION;
            }

            // This check runs before the bReload test, so a file that has disappeared makes the
            // call fail even when the tables were loaded successfully before.
            if (!File.Exists(spXml))
            {
                LogFile.wrLog("[warr_73]: sp.xml is not found.");
                return ERROR_INVALID_OPERATION;
            }

            // With bReload false, a completed earlier load is reused and the file is not opened
            // again. With bReload true, every section is read again and overwrites the rows it
            // covers.
            if (!bReload)
                if (bSpXmlLoaded) return ERROR_SUCCESS;

            // An exception anywhere below jumps to the catch: malformed XML, an invalid XPath
            // built from szMcuType, a missing wtBase attribute, or a row index past a table's end.
            // Sections that already ran keep their new values, and later sections are left as they
            // were.
            try
            {
                // A file that is not well-formed XML throws here, before any table has changed.
                m_xml.Load(spXml);

                #region "In Chain, RgbMonitor Only"
                //  -------------  For In Chain, RgbMonitor only -------------------------
                //  LED Pluse Timing
                XmlNodeList elemlist2 = m_xml.SelectNodes(string.Format("html/{0}/Breathing/sp", szMcuType));
                // Each matching sp element supplies wtBase0 and wtBase1 for one PluseTiming row,
                // the power-down and power-on columns. A node that fails to parse does not advance
                // idx, so the next good node takes its row. For example, wtBase0 values 500, abc,
                // 300 (each with a valid wtBase1) fill rows 0 and 1 with 500 and 300, and rows 2
                // to 9 keep their earlier values.
                idx = 0;
                // SelectNodes returns nodes in document order, so the order of the sp elements in
                // the file decides which speed row each value lands in. An empty list leaves the
                // whole table unchanged.
                foreach (XmlNode node in elemlist2)
                {
                    // TryParse sets these to 0 on failure, but nothing is stored unless both
                    // parses succeed.
                    int PluseVal_PowerDown = 0, PluseVal_PowerOn = 0;
                    // The attribute indexer yields null when the attribute is absent, so reading
                    // Value throws and ends the whole load through the catch. This happens even
                    // for a node that would otherwise have been skipped.
                    string inputStr_PowerDown = node.Attributes["wtBase0"].Value;
                    string inputStr_PowerOn = node.Attributes["wtBase1"].Value;
                    // TryParse accepts a leading sign and surrounding white space, and no range
                    // check follows, so zero or negative values are stored exactly as given.
                    bool ret1 = int.TryParse(inputStr_PowerDown, out PluseVal_PowerDown);
                    bool ret2 = int.TryParse(inputStr_PowerOn, out PluseVal_PowerOn);

                    // A row is written only when every value parsed, so no row is ever
                    // half-updated with one new and one old column.
                    if (ret1)
                    {
                        if (ret2)
                        {
                            // idx is not limited to the table's 10 rows. An eleventh accepted node
                            // indexes past the end and throws, and the catch then reports
                            // ERROR_INVALID_OPERATION with the first 10 rows already replaced.
                            PluseTiming[idx, 0] = PluseVal_PowerDown;
                            PluseTiming[idx, 1] = PluseVal_PowerOn;
                            idx += 1;
                        }
                    }
                }

                //  LED Flash Timing
                XmlNodeList elemlist3 = m_xml.SelectNodes(string.Format("html/{0}/Flash/sp", szMcuType));
                // Same scheme with three values per node: wtBase0, wtBase1 and wtBase2 go to the
                // on, off and pause columns of FlashTiming, and all three must parse for the row
                // to be written.
                idx = 0;
                foreach (XmlNode node in elemlist3)
                {
                    //                                      On      Off     Pause
                    int[] FlashVal = new int[3] { 0, 0, 0 };
                    // All three attribute strings are read before any parsing, so a node missing
                    // wtBase2 throws even if its other values are unusable.
                    string inputStr_On = node.Attributes["wtBase0"].Value;
                    string inputStr_Off = node.Attributes["wtBase1"].Value;
                    string inputStr_Pause = node.Attributes["wtBase2"].Value;
                    // Array elements are variables, so TryParse can write straight into FlashVal;
                    // the array is recreated for every node, so no value carries over between
                    // nodes.
                    bool ret1 = int.TryParse(inputStr_On, out FlashVal[0]);
                    bool ret2 = int.TryParse(inputStr_Off, out FlashVal[1]);
                    bool ret3 = int.TryParse(inputStr_Pause, out FlashVal[2]);
                    // The nested tests amount to requiring ret1, ret2 and ret3 together.
                    if (ret1)
                    {
                        if (ret2)
                        {
                            if (ret3)
                            {
                                // Example: if the seventh accepted node has wtBase values 90, 135
                                // and 360, row 6 (the speed 7 row) becomes { 90, 135, 360 }.
                                FlashTiming[idx, 0] = FlashVal[0];
                                FlashTiming[idx, 1] = FlashVal[1];
                                FlashTiming[idx, 2] = FlashVal[2];
                                idx += 1;
                            }
                        }
                    }
                }

                //  LED Double Flash Timing
                XmlNodeList elemlist33 = m_xml.SelectNodes(string.Format("html/{0}/DFlash/sp", szMcuType));
                // Fills DFlashTiming from the DFlash group with the same three-column rule as
                // Flash. The two groups are independent, so one can load while the other keeps its
                // defaults.
                idx = 0;
                foreach (XmlNode node in elemlist33)
                {
                    //                                      On      Off     Pause
                    int[] DFlashVal = new int[3] { 0, 0, 0 };
                    // On, off and pause come from wtBase0, wtBase1 and wtBase2 in that order; the
                    // table columns follow the same order.
                    string inputStr_On = node.Attributes["wtBase0"].Value;
                    string inputStr_Off = node.Attributes["wtBase1"].Value;
                    string inputStr_Pause = node.Attributes["wtBase2"].Value;
                    bool ret1 = int.TryParse(inputStr_On, out DFlashVal[0]);
                    bool ret2 = int.TryParse(inputStr_Off, out DFlashVal[1]);
                    bool ret3 = int.TryParse(inputStr_Pause, out DFlashVal[2]);
                    // A failure in any one of the three parses skips the node without moving idx.
                    if (ret1)
                    {
                        if (ret2)
                        {
                            if (ret3)
                            {
                                // Columns 0 to 2 take on, off and pause; the row is replaced as a
                                // whole.
                                DFlashTiming[idx, 0] = DFlashVal[0];
                                DFlashTiming[idx, 1] = DFlashVal[1];
                                DFlashTiming[idx, 2] = DFlashVal[2];
                                idx += 1;
                            }
                        }
                    }
                }

                //  LED Cycle Timing
                XmlNodeList elemlist44 = m_xml.SelectNodes(string.Format("html/{0}/Cycle/sp", szMcuType));
                // Single-value section: only wtBase0 is read, giving one int per node for
                // CycleTiming; any other attributes on the node are ignored.
                idx = 0;
                foreach (XmlNode node in elemlist44)
                {
                    // Reset for every node; a failed parse leaves it at 0, but the value is then
                    // not stored.
                    int CycleVal = 0;
                    string inputStr = node.Attributes["wtBase0"].Value;
                    // No check against the 100 to 2400 span noted on the table, so any integer
                    // that parses is accepted.
                    bool ret = int.TryParse(inputStr, out CycleVal);
                    if (ret)
                    {
                        // Entry idx holds the period for speed idx + 1; the third accepted node
                        // sets CycleTiming[2].
                        CycleTiming[idx] = CycleVal;
                        idx += 1;
                    }
                }

                //  LED Wave Timing
                XmlNodeList elemlist4 = m_xml.SelectNodes(string.Format("html/{0}/Wave/sp", szMcuType));
                // Wave, StarSlide, Shaking, Explode, Recover, ColorStack, ColorRain and TriColor
                // below all use this single-value pattern, each filling its own ten-entry table
                // from wtBase0 in document order.
                idx = 0;
                foreach (XmlNode node in elemlist4)
                {
                    int WaveVal = 0;
                    string inputStr = node.Attributes["wtBase0"].Value;
                    // A node whose wtBase0 is not an integer, such as text or a decimal, is
                    // skipped and does not use up a row.
                    bool ret = int.TryParse(inputStr, out WaveVal);
                    if (ret)
                    {
                        WaveTiming[idx] = WaveVal;
                        idx += 1;
                    }
                }
                
                //  LED StarSlide Timing
                XmlNodeList elemlist111 = m_xml.SelectNodes(string.Format("html/{0}/StarSlide/sp", szMcuType));
                // Fills StarSlideTiming; as with the other single-value tables, more than ten
                // accepted nodes throw and end the load.
                idx = 0;
                foreach (XmlNode node in elemlist111)
                {
                    int StarSlideVal = 0;
                    string inputStr = node.Attributes["wtBase0"].Value;
                    bool ret = int.TryParse(inputStr, out StarSlideVal);
                    // Only a parsed value advances the cursor, so rows stay contiguous from 0.
                    if (ret)
                    {
                        StarSlideTiming[idx] = StarSlideVal;
                        idx += 1;
                    }
                }
                
                //  LED Meteor Timing
                XmlNodeList elemlist5 = m_xml.SelectNodes(string.Format("html/{0}/Meteor/sp", szMcuType));
                // Two-column section: wtBase0 becomes the period column and wtBase1 the
                // column-skip column of MeteorTiming. A wtBase2 on the node is not read here,
                // unlike the three-column DDR_MeteorTiming filled later.
                idx = 0;
                foreach (XmlNode node in elemlist5)
                {
                    //                                      Period      Col_Skip
                    int[] MeteorVal = new int[2] { 0, 0 };
                    // Both attribute strings are fetched before parsing, so either one missing
                    // ends the load.
                    string inputStr_Period = node.Attributes["wtBase0"].Value;
                    string inputStr_Col_Skip = node.Attributes["wtBase1"].Value;
                    bool ret1 = int.TryParse(inputStr_Period, out MeteorVal[0]);
                    bool ret2 = int.TryParse(inputStr_Col_Skip, out MeteorVal[1]);
                    // Both values must parse; a node with a good period but an unparsable skip is
                    // skipped entirely.
                    if (ret1)
                    {
                        if (ret2)
                        {
                            // Example: a fifth accepted node with 200 and 3 sets row 4 to { 200, 3
                            // }.
                            MeteorTiming[idx, 0] = MeteorVal[0];
                            MeteorTiming[idx, 1] = MeteorVal[1];
                            idx += 1;
                        }
                    }
                }

                //  LED Shaking Timing+
                XmlNodeList elemlist6 = m_xml.SelectNodes(string.Format("html/{0}/Shaking/sp", szMcuType));
                // Fills ShakingTiming from wtBase0 of each sp node under Shaking.
                idx = 0;
                foreach (XmlNode node in elemlist6)
                {
                    int ShakingVal = 0;
                    string inputStr = node.Attributes["wtBase0"].Value;
                    bool ret = int.TryParse(inputStr, out ShakingVal);
                    if (ret)
                    {
                        // Rows beyond the number of accepted nodes keep their values from the
                        // defaults or an earlier load.
                        ShakingTiming[idx] = ShakingVal;
                        idx += 1;
                    }
                }
                
                //  LED Explode Timing
                XmlNodeList elemlist7 = m_xml.SelectNodes(string.Format("html/{0}/Explode/sp", szMcuType));
                // Fills ExplodeTiming from wtBase0, one entry per accepted node.
                idx = 0;
                foreach (XmlNode node in elemlist7)
                {
                    int ExplodeVal = 0;
                    string inputStr = node.Attributes["wtBase0"].Value;
                    bool ret = int.TryParse(inputStr, out ExplodeVal);
                    if (ret)
                    {
                        // The value is stored as parsed; no check against the 400 to 1800 span
                        // noted on the table.
                        ExplodeTiming[idx] = ExplodeVal;
                        idx += 1;
                    }
                }

                //  LED ReCover Timing
                XmlNodeList elemlist8 = m_xml.SelectNodes(string.Format("html/{0}/REcover/sp", szMcuType));
                // Fills RecoverTiming from wtBase0, using exactly the element name written in the
                // path string.
                idx = 0;
                foreach (XmlNode node in elemlist8)
                {
                    int ReCoverVal = 0;
                    string inputStr = node.Attributes["wtBase0"].Value;
                    bool ret = int.TryParse(inputStr, out ReCoverVal);
                    if (ret)
                    {
                        // Same contiguous fill: entry idx receives the (idx + 1)th node that
                        // parsed.
                        RecoverTiming[idx] = ReCoverVal;
                        idx += 1;
                    }
                }

                //  LED DoubleMeteor Timing
                XmlNodeList elemlist9 = m_xml.SelectNodes(string.Format("html/{0}/DoubleMeteor/sp", szMcuType));
                // Two-column section for DoubleMeteorTiming: wtBase0 is the period and wtBase1 the
                // column skip. Both must parse.
                idx = 0;
                foreach (XmlNode node in elemlist9)
                {
                    //                                      Period      Col_Skip
                    int[] DblMeteorVal = new int[2] { 0, 0 };
                    string inputStr_Period = node.Attributes["wtBase0"].Value;
                    string inputStr_Col_Skip = node.Attributes["wtBase1"].Value;
                    // Parse results are kept separately so that the row write below can require
                    // both.
                    bool ret1 = int.TryParse(inputStr_Period, out DblMeteorVal[0]);
                    bool ret2 = int.TryParse(inputStr_Col_Skip, out DblMeteorVal[1]);
                    if (ret1)
                    {
                        if (ret2)
                        {
                            // Only columns 0 and 1 exist in this table, so a third value would
                            // have nowhere to go.
                            DoubleMeteorTiming[idx, 0] = DblMeteorVal[0];
                            DoubleMeteorTiming[idx, 1] = DblMeteorVal[1];
                            idx += 1;
                        }
                    }
                }

                //  LED Color_Stack Timing
                XmlNodeList elemlist10 = m_xml.SelectNodes(string.Format("html/{0}/Color/Stack/sp", szMcuType));
                // The path here goes through a Stack child of a Color element, one level deeper
                // than the other groups; the matched nodes fill ColorStackTiming from wtBase0.
                idx = 0;
                foreach (XmlNode node in elemlist10)
                {
                    int ColorStackVal = 0;
                    string inputStr = node.Attributes["wtBase0"].Value;
                    bool ret = int.TryParse(inputStr, out ColorStackVal);
                    if (ret)
                    {
                        // Example: three accepted nodes with 230, 185 and 145 replace entries 0 to
                        // 2 and leave entries 3 to 9 unchanged.
                        ColorStackTiming[idx] = ColorStackVal;
                        idx += 1;
                    }
                }

                //  LED Color_Rain Timing
                XmlNodeList elemlist11 = m_xml.SelectNodes(string.Format("html/{0}/ColorRain/sp", szMcuType));
                // Fills ColorRainTiming from wtBase0, one entry per accepted node.
                idx = 0;
                foreach (XmlNode node in elemlist11)
                {
                    int ColorRainVal = 0;
                    string inputStr = node.Attributes["wtBase0"].Value;
                    bool ret = int.TryParse(inputStr, out ColorRainVal);
                    if (ret)
                    {
                        // Values outside the 30 to 140 span noted on the table are stored
                        // unchanged.
                        ColorRainTiming[idx] = ColorRainVal;
                        idx += 1;
                    }
                }

                //  LED TriColor Timing
                XmlNodeList elemlist12 = m_xml.SelectNodes(string.Format("html/{0}/TriColor/sp", szMcuType));
                // Fills TriColorTiming from wtBase0; this is the last section that depends on
                // szMcuType.
                idx = 0;
                foreach (XmlNode node in elemlist12)
                {
                    int TriColorVal = 0;
                    string inputStr = node.Attributes["wtBase0"].Value;
                    bool ret = int.TryParse(inputStr, out TriColorVal);
                    if (ret)
                    {
                        // After this loop the general tables hold whatever the chosen element
                        // supplied, and the remaining sections run regardless of szMcuType.
                        TriColorTiming[idx] = TriColorVal;
                        idx += 1;
                    }
                }
                #endregion

                //  Contained in IT8295_D4, RgbMonitor and Dump_Isp
                //  LED pluse Timing
                XmlNodeList elemlist1111 = m_xml.SelectNodes("html/IT8295/Breathing/sp");
                // From here the element paths are fixed literals, so these tables load the same
                // way whatever type the caller passes. Pulse values go to DDR_PluseTiming under
                // the same two-column rule as PluseTiming.
                idx = 0;
                foreach (XmlNode node in elemlist1111)
                {
                    // Reset for every node; both must parse before the row is written.
                    int PluseVal_PowerDown = 0, PluseVal_PowerOn = 0;
                    string inputStr_PowerDown = node.Attributes["wtBase0"].Value;
                    string inputStr_PowerOn = node.Attributes["wtBase1"].Value;
                    bool ret1 = int.TryParse(inputStr_PowerDown, out PluseVal_PowerDown);
                    bool ret2 = int.TryParse(inputStr_PowerOn, out PluseVal_PowerOn);

                    if (ret1)
                    {
                        if (ret2)
                        {
                            // Column 0 holds the power-down value and column 1 the power-on value,
                            // as in the table header.
                            DDR_PluseTiming[idx, 0] = PluseVal_PowerDown;
                            DDR_PluseTiming[idx, 1] = PluseVal_PowerOn;
                            idx += 1;
                        }
                    }
                }

                //  LED Flash Timing
                XmlNodeList elemlist3333 = m_xml.SelectNodes("html/IT8295/Flash/sp");
                // Three-column flash rows for DDR_FlashTiming, read from the same fixed element as
                // the DDR pulse group.
                idx = 0;
                foreach (XmlNode node in elemlist3333)
                {
                    //                                      On      Off     Pause
                    int[] FlashVal = new int[3] { 0, 0, 0 };
                    string inputStr_On = node.Attributes["wtBase0"].Value;
                    string inputStr_Off = node.Attributes["wtBase1"].Value;
                    string inputStr_Pause = node.Attributes["wtBase2"].Value;
                    bool ret1 = int.TryParse(inputStr_On, out FlashVal[0]);
                    bool ret2 = int.TryParse(inputStr_Off, out FlashVal[1]);
                    bool ret3 = int.TryParse(inputStr_Pause, out FlashVal[2]);
                    if (ret1)
                    {
                        if (ret2)
                        {
                            if (ret3)
                            {
                                // Example: on, off and pause values 60, 90 and 240 on the tenth
                                // accepted node fill the last row, index 9.
                                DDR_FlashTiming[idx, 0] = FlashVal[0];
                                DDR_FlashTiming[idx, 1] = FlashVal[1];
                                DDR_FlashTiming[idx, 2] = FlashVal[2];
                                idx += 1;
                            }
                        }
                    }
                }

                //  LED Double Flash Timing
                XmlNodeList elemlist3332 = m_xml.SelectNodes("html/IT8295/DFlash/sp");
                // Three-column double-flash rows for DDR_DFlashTiming; all three values must
                // parse.
                idx = 0;
                foreach (XmlNode node in elemlist3332)
                {
                    // Allocated fresh for every node so that values from a rejected node cannot
                    // leak into the next.
                    int[] DFlashVal = new int[3] { 0, 0, 0 };
                    string inputStr_On = node.Attributes["wtBase0"].Value;
                    string inputStr_Off = node.Attributes["wtBase1"].Value;
                    string inputStr_Pause = node.Attributes["wtBase2"].Value;
                    bool ret1 = int.TryParse(inputStr_On, out DFlashVal[0]);
                    bool ret2 = int.TryParse(inputStr_Off, out DFlashVal[1]);
                    bool ret3 = int.TryParse(inputStr_Pause, out DFlashVal[2]);
                    if (ret1)
                    {
                        if (ret2)
                        {
                            if (ret3)
                            {
                                // The row is replaced as a whole only after all three parses
                                // succeed.
                                DDR_DFlashTiming[idx, 0] = DFlashVal[0];
                                DDR_DFlashTiming[idx, 1] = DFlashVal[1];
                                DDR_DFlashTiming[idx, 2] = DFlashVal[2];
                                idx += 1;
                            }
                        }
                    }
                }

                //  LED Cycle Timing
                XmlNodeList elemlist4444 = m_xml.SelectNodes("html/IT8295/Cycle/sp");
                // Single-value cycle periods for DDR_CycleTiming, from wtBase0 only.
                idx = 0;
                foreach (XmlNode node in elemlist4444)
                {
                    int CycleVal = 0;
                    string inputStr = node.Attributes["wtBase0"].Value;
                    bool ret = int.TryParse(inputStr, out CycleVal);
                    if (ret)
                    {
                        // Entry idx receives the (idx + 1)th accepted node, as in CycleTiming.
                        DDR_CycleTiming[idx] = CycleVal;
                        idx += 1;
                    }
                }

                //  LED Meteor Timing
                XmlNodeList elemlist5555 = m_xml.SelectNodes("html/DDR_IT8295/Meteor/sp");
                // Meteor, Wave and Ripple for the DDR_ tables come from a different fixed element
                // than the pulse, flash and cycle groups above. They take three columns each:
                // period, column skip and row skip, read from wtBase0, wtBase1 and wtBase2.
                idx = 0;
                foreach (XmlNode node in elemlist5555)
                {
                    // Three slots matching the three columns of DDR_MeteorTiming.
                    int[] MeteorVal = new int[3] { 0, 0, 0 };
                    string inputStr_Period = node.Attributes["wtBase0"].Value;
                    string inputStr_Col_Skip = node.Attributes["wtBase1"].Value;
                    // All three strings are read first, so a node without wtBase2 ends the load
                    // even though the general Meteor section needs only two attributes.
                    string inputStr_Row_Skip = node.Attributes["wtBase2"].Value;

                    bool ret1 = int.TryParse(inputStr_Period, out MeteorVal[0]);
                    bool ret2 = int.TryParse(inputStr_Col_Skip, out MeteorVal[1]);
                    bool ret3 = int.TryParse(inputStr_Row_Skip, out MeteorVal[2]);

                    if (ret1)
                    {
                        if (ret2)
                        {
                            if (ret3)
                            {
                                // Example: 400, 100 and 75 on the seventh accepted node set row 6
                                // to { 400, 100, 75 }.
                                DDR_MeteorTiming[idx, 0] = MeteorVal[0];
                                DDR_MeteorTiming[idx, 1] = MeteorVal[1];
                                DDR_MeteorTiming[idx, 2] = MeteorVal[2];
                                idx += 1;
                            }
                        }
                    }
                }

                //  LED Wave Timing
                XmlNodeList elemlist6666 = m_xml.SelectNodes("html/DDR_IT8295/Wave/sp");
                // Three-column wave rows for DDR_WaveTiming, in the same period, column-skip,
                // row-skip order.
                idx = 0;
                foreach (XmlNode node in elemlist6666)
                {
                    int[] WaveVal = new int[3] { 0, 0, 0 };
                    string inputStr_Period = node.Attributes["wtBase0"].Value;
                    string inputStr_Col_Skip = node.Attributes["wtBase1"].Value;
                    string inputStr_Row_Skip = node.Attributes["wtBase2"].Value;

                    bool ret1 = int.TryParse(inputStr_Period, out WaveVal[0]);
                    bool ret2 = int.TryParse(inputStr_Col_Skip, out WaveVal[1]);
                    bool ret3 = int.TryParse(inputStr_Row_Skip, out WaveVal[2]);

                    if (ret1)
                    {
                        if (ret2)
                        {
                            if (ret3)
                            {
                                // Rows past the number of accepted nodes keep their defaults or
                                // values from an earlier load.
                                DDR_WaveTiming[idx, 0] = WaveVal[0];
                                DDR_WaveTiming[idx, 1] = WaveVal[1];
                                DDR_WaveTiming[idx, 2] = WaveVal[2];
                                idx += 1;
                            }
                        }
                    }
                }

                //  LED Ripple Timing
                XmlNodeList elemlist7777 = m_xml.SelectNodes("html/DDR_IT8295/Ripple/sp");
                // Three-column ripple rows for DDR_RippleTiming, from the same fixed element as
                // the DDR meteor and wave groups.
                idx = 0;
                foreach (XmlNode node in elemlist7777)
                {
                    // Three zeroed slots, one per column; TryParse overwrites each slot before it
                    // is used.
                    int[] RippleVal = new int[3] { 0, 0 ,0 };
                    string inputStr_Period = node.Attributes["wtBase0"].Value;
                    string inputStr_Col_Skip = node.Attributes["wtBase1"].Value;
                    string inputStr_Row_Skip = node.Attributes["wtBase2"].Value;

                    bool ret1 = int.TryParse(inputStr_Period, out RippleVal[0]);
                    bool ret2 = int.TryParse(inputStr_Col_Skip, out RippleVal[1]);
                    bool ret3 = int.TryParse(inputStr_Row_Skip, out RippleVal[2]);

                    if (ret1)
                    {
                        if (ret2)
                        {
                            if (ret3)
                            {
                                // A row is written only when all three values parsed; otherwise
                                // idx stays put for the next node.
                                DDR_RippleTiming[idx, 0] = RippleVal[0];
                                DDR_RippleTiming[idx, 1] = RippleVal[1];
                                DDR_RippleTiming[idx, 2] = RippleVal[2];
                                idx += 1;
                            }
                        }
                    }
                }

                //  Contained in MDot2_PCIe_SSD_IT8232, RgbMonitor and Dump_Isp
                //  LED Pluse Timing
                XmlNodeList ssdlist1 = m_xml.SelectNodes("html/MDot2_PCIe_SSD_IT8232/Breathing/sp");
                // The SSD group comes from a third fixed element. Its pulse rows have three
                // columns, unlike the two-column pulse tables above: wtBase2 fills the pause
                // column of SSD_PluseTiming.
                idx = 0;
                foreach (XmlNode node in ssdlist1)
                {
                    // Three locals for the three columns; each must parse before the row is
                    // stored.
                    int PluseVal_PowerDown = 0, PluseVal_PowerOn = 0, PausePrd = 0;
                    string inputStr_PowerDown = node.Attributes["wtBase0"].Value;
                    string inputStr_PowerOn = node.Attributes["wtBase1"].Value;
                    // A node without wtBase2 makes this read throw, which ends the load through
                    // the catch.
                    string inputStr_PausePrd = node.Attributes["wtBase2"].Value;
                    bool ret1 = int.TryParse(inputStr_PowerDown, out PluseVal_PowerDown);
                    bool ret2 = int.TryParse(inputStr_PowerOn, out PluseVal_PowerOn);
                    bool ret3 = int.TryParse(inputStr_PausePrd, out PausePrd);

                    if (ret1)
                    {
                        if (ret2)
                        {
                            if (ret3)
                            {
                                // Example: 900, 900 and 100 on the fifth accepted node set row 4
                                // to { 900, 900, 100 }.
                                SSD_PluseTiming[idx, 0] = PluseVal_PowerDown;
                                SSD_PluseTiming[idx, 1] = PluseVal_PowerOn;
                                SSD_PluseTiming[idx, 2] = PausePrd;
                                idx += 1;
                            }
                        }
                    }
                }

                //  LED Flash Timing
                XmlNodeList ssdlist2 = m_xml.SelectNodes("html/MDot2_PCIe_SSD_IT8232/Flash/sp");
                // Three-column flash rows for SSD_FlashTiming: on, off and pause.
                idx = 0;
                foreach (XmlNode node in ssdlist2)
                {
                    //                                      On      Off     Pause
                    int[] SSD_FlashVal = new int[3] { 0, 0, 0 };
                    string inputStr_On = node.Attributes["wtBase0"].Value;
                    string inputStr_Off = node.Attributes["wtBase1"].Value;
                    string inputStr_Pause = node.Attributes["wtBase2"].Value;
                    bool ret1 = int.TryParse(inputStr_On, out SSD_FlashVal[0]);
                    bool ret2 = int.TryParse(inputStr_Off, out SSD_FlashVal[1]);
                    bool ret3 = int.TryParse(inputStr_Pause, out SSD_FlashVal[2]);
                    if (ret1)
                    {
                        if (ret2)
                        {
                            if (ret3)
                            {
                                // Stored in column order, replacing the whole row at index idx.
                                SSD_FlashTiming[idx, 0] = SSD_FlashVal[0];
                                SSD_FlashTiming[idx, 1] = SSD_FlashVal[1];
                                SSD_FlashTiming[idx, 2] = SSD_FlashVal[2];
                                idx += 1;
                            }
                        }
                    }
                }

                //  LED Double Flash Timing
                XmlNodeList ssdlist3 = m_xml.SelectNodes("html/MDot2_PCIe_SSD_IT8232/DFlash/sp");
                // Three-column double-flash rows for SSD_DFlashTiming, under the same
                // all-or-nothing rule.
                idx = 0;
                foreach (XmlNode node in ssdlist3)
                {
                    //                                      On      Off     Pause
                    int[] SSD_DFlashVal = new int[3] { 0, 0, 0 };
                    string inputStr_On = node.Attributes["wtBase0"].Value;
                    string inputStr_Off = node.Attributes["wtBase1"].Value;
                    string inputStr_Pause = node.Attributes["wtBase2"].Value;
                    bool ret1 = int.TryParse(inputStr_On, out SSD_DFlashVal[0]);
                    bool ret2 = int.TryParse(inputStr_Off, out SSD_DFlashVal[1]);
                    bool ret3 = int.TryParse(inputStr_Pause, out SSD_DFlashVal[2]);
                    if (ret1)
                    {
                        if (ret2)
                        {
                            if (ret3)
                            {
                                // The last row is filled only if at least ten nodes are accepted;
                                // otherwise it keeps its previous values.
                                SSD_DFlashTiming[idx, 0] = SSD_DFlashVal[0];
                                SSD_DFlashTiming[idx, 1] = SSD_DFlashVal[1];
                                SSD_DFlashTiming[idx, 2] = SSD_DFlashVal[2];
                                idx += 1;
                            }
                        }
                    }
                }

                //  SSD_Cycle_Type LED Cycle Timing
                XmlNodeList ssdlist4 = m_xml.SelectNodes("html/MDot2_PCIe_SSD_IT8232/Cycle/sp");
                // Unlike CycleTiming and DDR_CycleTiming, SSD_CycleTiming has two columns: wtBase0
                // goes to column 0 (up time) and wtBase1 to column 1 (down time), whatever the
                // local variable names suggest.
                idx = 0;
                foreach (XmlNode node in ssdlist4)
                {
                    // Two slots matching the two columns of SSD_CycleTiming.
                    int[] SSD_Cycle = new int[2] { 0, 0 };
                    string inputStr_Period = node.Attributes["wtBase0"].Value;
                    string inputStr_Col_Skip = node.Attributes["wtBase1"].Value;

                    bool ret1 = int.TryParse(inputStr_Period, out SSD_Cycle[0]);
                    bool ret2 = int.TryParse(inputStr_Col_Skip, out SSD_Cycle[1]);

                    if (ret1)
                    {
                        if (ret2)
                        {
                            // Example: 600 and 400 on the seventh accepted node set row 6 to {
                            // 600, 400 }.
                            SSD_CycleTiming[idx, 0] = SSD_Cycle[0];
                            SSD_CycleTiming[idx, 1] = SSD_Cycle[1];
                            idx += 1;
                        }
                    }
                }

                // Reached only when every section finished, so a load that threw never sets the
                // flag.
                bSpXmlLoaded = true;
            }
            catch (Exception e)
            {
                // The exception is logged and turned into an error code, so callers never see it
                // thrown. Tables written before the throw keep their new values, and bSpXmlLoaded
                // keeps whatever value it had.
                LogFile.wrLog("[ex129]: LEDTiming.LoadSpeedVal(), " + e.Message);
                result = ERROR_INVALID_OPERATION;
            }
            // ERROR_SUCCESS unless the catch ran.
            return result;
        }
    }
}
