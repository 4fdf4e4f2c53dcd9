/*
 * Serves a fixed set of text values from one shared UTF-8 byte buffer, decoding each slice only on
 * its first request and keeping the result for later calls. Each public accessor names a cache
 * slot, a starting byte offset and a byte length, and passes them to Decode only while its slot is
 * still null. Decode turns that byte range into a string, stores it in the slot and returns it, so
 * on a single thread each slot is decoded at most once. The slices sit end to end: each accessor's
 * offset equals the previous accessor's offset plus its length, so the buffer is one contiguous
 * run of encoded texts in index order. Both static arrays must be assigned before the first
 * accessor runs.
 */
namespace Udruga
{
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal partial class StringTable
    {
        /// <summary>
        /// Holds every text as consecutive UTF-8 bytes, and accessors address it by byte position,
        /// not character position. The last slice, read by Text330, starts at 4536 and spans 7
        /// bytes, so the array needs at least 4543 bytes or that accessor throws
        /// ArgumentOutOfRangeException from GetString. The field starts null, and decoding any
        /// uncached slot while it is still null throws ArgumentNullException.
        /// </summary>
        internal static byte[] data;

        /// <summary>
        /// One slot per accessor, indexed by the number in the accessor's name; a null slot means
        /// the text has not been decoded yet. Accessors reach index 330, so the array needs at
        /// least 331 elements, or Text330 throws IndexOutOfRangeException before any decoding.
        /// While the field itself is null, every accessor throws NullReferenceException on its
        /// first lookup. Replacing the array, or setting slots back to null, discards decoded
        /// values, and they are decoded again on the next call.
        /// </summary>
        internal static string[] cache;

        /// <summary>
        /// Runs only when an accessor finds its slot null, through the ?? operator. The index
        /// argument picks the slot to fill, while offset and length are byte counts into data. The
        /// slot is filled with whatever the range decodes to, whether or not the index and the
        /// range belong together. A slice that contains multibyte characters yields a string with
        /// fewer characters than its length in bytes.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            // Encoding.UTF8 replaces malformed byte sequences with U+FFFD instead of throwing. A
            // range that cuts a multibyte character in half therefore still yields a string, with
            // a replacement character at the cut. A count of zero yields an empty string.
            global::System.String s = global::System.Text.Encoding.UTF8.GetString(data, offset, length);
            // Storing the result before returning it is what lets the next call take the cached
            // path. GetString never returns null, so once written the slot stays filled. Two
            // threads that find the same slot empty at the same moment may both decode and both
            // write. Each gets an equal string, though not necessarily the same instance.
            cache[index] = s;
            return s;
        }

        /// <summary>
        /// Every accessor below follows the same pattern: return the slot if it is set, otherwise
        /// decode bytes from offset up to offset plus length into it. Here slot 0 covers byte 0
        /// alone, so the next slice begins at 0 + 1 = 1, which is where Text1 starts.
        /// </summary>
        public static string Text0()
        => cache[0] ?? Decode(0, 0, 1);

        /// <summary>
        /// Covers bytes 1 through 24. 1 + 24 = 25 is the start of Text2, showing that each offset
        /// is the running sum of all earlier lengths. Changing any one length therefore means
        /// shifting the offset of every later accessor by the same amount.
        /// </summary>
        public static string Text1()
        => cache[1] ?? Decode(1, 1, 24);

        /// <summary>
        /// Starts at 25 and spans 8 bytes, ending just before 33, where Text3 begins.
        /// </summary>
        public static string Text2()
        => cache[2] ?? Decode(2, 25, 8);

        /// <summary>
        /// 33 + 18 = 51, the start of Text4. After a first call, repeated calls on one thread
        /// return the same string instance from slot 3.
        /// </summary>
        public static string Text3()
        => cache[3] ?? Decode(3, 33, 18);

        public static string Text4()
        => cache[4] ?? Decode(4, 51, 22);

        public static string Text5()
        => cache[5] ?? Decode(5, 73, 6);

        public static string Text6()
        => cache[6] ?? Decode(6, 79, 5);

        public static string Text7()
        => cache[7] ?? Decode(7, 84, 3);

        public static string Text8()
        => cache[8] ?? Decode(8, 87, 8);

        public static string Text9()
        => cache[9] ?? Decode(9, 95, 9);

        public static string Text10()
        => cache[10] ?? Decode(10, 104, 10);

        /// <summary>
        /// A one-byte slice decodes to exactly one character. A single byte is either a one-byte
        /// UTF-8 character or, if it is not valid on its own, U+FFFD.
        /// </summary>
        public static string Text11()
        => cache[11] ?? Decode(11, 114, 1);

        public static string Text12()
        => cache[12] ?? Decode(12, 115, 8);

        public static string Text13()
        => cache[13] ?? Decode(13, 123, 1);

        public static string Text14()
        => cache[14] ?? Decode(14, 124, 5);

        public static string Text15()
        => cache[15] ?? Decode(15, 129, 6);

        public static string Text16()
        => cache[16] ?? Decode(16, 135, 31);

        public static string Text17()
        => cache[17] ?? Decode(17, 166, 24);

        public static string Text18()
        => cache[18] ?? Decode(18, 190, 20);

        public static string Text19()
        => cache[19] ?? Decode(19, 210, 5);

        public static string Text20()
        => cache[20] ?? Decode(20, 215, 8);

        public static string Text21()
        => cache[21] ?? Decode(21, 223, 14);

        public static string Text22()
        => cache[22] ?? Decode(22, 237, 6);

        public static string Text23()
        => cache[23] ?? Decode(23, 243, 1);

        public static string Text24()
        => cache[24] ?? Decode(24, 244, 6);

        public static string Text25()
        => cache[25] ?? Decode(25, 250, 1);

        public static string Text26()
        => cache[26] ?? Decode(26, 251, 1);

        public static string Text27()
        => cache[27] ?? Decode(27, 252, 2);

        public static string Text28()
        => cache[28] ?? Decode(28, 254, 2);

        public static string Text29()
        => cache[29] ?? Decode(29, 256, 7);

        public static string Text30()
        => cache[30] ?? Decode(30, 263, 6);

        public static string Text31()
        => cache[31] ?? Decode(31, 269, 10);

        public static string Text32()
        => cache[32] ?? Decode(32, 279, 7);

        public static string Text33()
        => cache[33] ?? Decode(33, 286, 2);

        public static string Text34()
        => cache[34] ?? Decode(34, 288, 1);

        public static string Text35()
        => cache[35] ?? Decode(35, 289, 3);

        public static string Text36()
        => cache[36] ?? Decode(36, 292, 32);

        public static string Text37()
        => cache[37] ?? Decode(37, 324, 5);

        public static string Text38()
        => cache[38] ?? Decode(38, 329, 4);

        public static string Text39()
        => cache[39] ?? Decode(39, 333, 24);

        /// <summary>
        /// The 42 bytes from 357 end at 399, the offset Text41 uses.
        /// </summary>
        public static string Text40()
        => cache[40] ?? Decode(40, 357, 42);

        public static string Text41()
        => cache[41] ?? Decode(41, 399, 11);

        public static string Text42()
        => cache[42] ?? Decode(42, 410, 5);

        public static string Text43()
        => cache[43] ?? Decode(43, 415, 10);

        public static string Text44()
        => cache[44] ?? Decode(44, 425, 7);

        public static string Text45()
        => cache[45] ?? Decode(45, 432, 7);

        public static string Text46()
        => cache[46] ?? Decode(46, 439, 18);

        public static string Text47()
        => cache[47] ?? Decode(47, 457, 7);

        public static string Text48()
        => cache[48] ?? Decode(48, 464, 8);

        public static string Text49()
        => cache[49] ?? Decode(49, 472, 7);

        public static string Text50()
        => cache[50] ?? Decode(50, 479, 12);

        public static string Text51()
        => cache[51] ?? Decode(51, 491, 8);

        public static string Text52()
        => cache[52] ?? Decode(52, 499, 11);

        public static string Text53()
        => cache[53] ?? Decode(53, 510, 11);

        public static string Text54()
        => cache[54] ?? Decode(54, 521, 11);

        public static string Text55()
        => cache[55] ?? Decode(55, 532, 13);

        public static string Text56()
        => cache[56] ?? Decode(56, 545, 5);

        /// <summary>
        /// The 63 bytes from 550 end at 613, where Text58 starts. The string has 63 characters only
        /// if every character in the slice takes one byte.
        /// </summary>
        public static string Text57()
        => cache[57] ?? Decode(57, 550, 63);

        public static string Text58()
        => cache[58] ?? Decode(58, 613, 46);

        /// <summary>
        /// A zero length makes GetString return an empty string. That value is non-null, so the
        /// slot counts as filled and later calls skip Decode. Because no bytes are consumed, Text60
        /// starts at the same offset, 659.
        /// </summary>
        public static string Text59()
        => cache[59] ?? Decode(59, 659, 0);

        /// <summary>
        /// Shares offset 659 with the zero-length Text59. 659 + 4 = 663 is where Text61 begins.
        /// </summary>
        public static string Text60()
        => cache[60] ?? Decode(60, 659, 4);

        public static string Text61()
        => cache[61] ?? Decode(61, 663, 25);

        public static string Text62()
        => cache[62] ?? Decode(62, 688, 13);

        public static string Text63()
        => cache[63] ?? Decode(63, 701, 51);

        public static string Text64()
        => cache[64] ?? Decode(64, 752, 15);

        public static string Text65()
        => cache[65] ?? Decode(65, 767, 6);

        public static string Text66()
        => cache[66] ?? Decode(66, 773, 1);

        public static string Text67()
        => cache[67] ?? Decode(67, 774, 5);

        public static string Text68()
        => cache[68] ?? Decode(68, 779, 10);

        public static string Text69()
        => cache[69] ?? Decode(69, 789, 9);

        public static string Text70()
        => cache[70] ?? Decode(70, 798, 4);

        public static string Text71()
        => cache[71] ?? Decode(71, 802, 4);

        public static string Text72()
        => cache[72] ?? Decode(72, 806, 9);

        public static string Text73()
        => cache[73] ?? Decode(73, 815, 6);

        /// <summary>
        /// 821 + 47 = 868, the offset of Text75.
        /// </summary>
        public static string Text74()
        => cache[74] ?? Decode(74, 821, 47);

        public static string Text75()
        => cache[75] ?? Decode(75, 868, 6);

        public static string Text76()
        => cache[76] ?? Decode(76, 874, 14);

        public static string Text77()
        => cache[77] ?? Decode(77, 888, 10);

        public static string Text78()
        => cache[78] ?? Decode(78, 898, 4);

        public static string Text79()
        => cache[79] ?? Decode(79, 902, 8);

        public static string Text80()
        => cache[80] ?? Decode(80, 910, 6);

        public static string Text81()
        => cache[81] ?? Decode(81, 916, 8);

        public static string Text82()
        => cache[82] ?? Decode(82, 924, 10);

        public static string Text83()
        => cache[83] ?? Decode(83, 934, 3);

        public static string Text84()
        => cache[84] ?? Decode(84, 937, 1);

        public static string Text85()
        => cache[85] ?? Decode(85, 938, 5);

        public static string Text86()
        => cache[86] ?? Decode(86, 943, 8);

        public static string Text87()
        => cache[87] ?? Decode(87, 951, 8);

        public static string Text88()
        => cache[88] ?? Decode(88, 959, 9);

        public static string Text89()
        => cache[89] ?? Decode(89, 968, 28);

        public static string Text90()
        => cache[90] ?? Decode(90, 996, 8);

        public static string Text91()
        => cache[91] ?? Decode(91, 1004, 9);

        public static string Text92()
        => cache[92] ?? Decode(92, 1013, 6);

        public static string Text93()
        => cache[93] ?? Decode(93, 1019, 6);

        public static string Text94()
        => cache[94] ?? Decode(94, 1025, 6);

        public static string Text95()
        => cache[95] ?? Decode(95, 1031, 10);

        public static string Text96()
        => cache[96] ?? Decode(96, 1041, 7);

        public static string Text97()
        => cache[97] ?? Decode(97, 1048, 7);

        /// <summary>
        /// The 62 bytes from 1055 end at 1117, the start of Text99.
        /// </summary>
        public static string Text98()
        => cache[98] ?? Decode(98, 1055, 62);

        public static string Text99()
        => cache[99] ?? Decode(99, 1117, 4);

        /// <summary>
        /// At index 100 the running offset has reached 1121, the sum of the lengths of slots 0
        /// through 99.
        /// </summary>
        public static string Text100()
        => cache[100] ?? Decode(100, 1121, 7);

        public static string Text101()
        => cache[101] ?? Decode(101, 1128, 10);

        public static string Text102()
        => cache[102] ?? Decode(102, 1138, 9);

        public static string Text103()
        => cache[103] ?? Decode(103, 1147, 7);

        public static string Text104()
        => cache[104] ?? Decode(104, 1154, 6);

        public static string Text105()
        => cache[105] ?? Decode(105, 1160, 17);

        public static string Text106()
        => cache[106] ?? Decode(106, 1177, 19);

        public static string Text107()
        => cache[107] ?? Decode(107, 1196, 26);

        public static string Text108()
        => cache[108] ?? Decode(108, 1222, 30);

        public static string Text109()
        => cache[109] ?? Decode(109, 1252, 37);

        public static string Text110()
        => cache[110] ?? Decode(110, 1289, 22);

        public static string Text111()
        => cache[111] ?? Decode(111, 1311, 19);

        public static string Text112()
        => cache[112] ?? Decode(112, 1330, 5);

        public static string Text113()
        => cache[113] ?? Decode(113, 1335, 9);

        public static string Text114()
        => cache[114] ?? Decode(114, 1344, 1);

        public static string Text115()
        => cache[115] ?? Decode(115, 1345, 5);

        public static string Text116()
        => cache[116] ?? Decode(116, 1350, 7);

        public static string Text117()
        => cache[117] ?? Decode(117, 1357, 6);

        public static string Text118()
        => cache[118] ?? Decode(118, 1363, 5);

        public static string Text119()
        => cache[119] ?? Decode(119, 1368, 8);

        public static string Text120()
        => cache[120] ?? Decode(120, 1376, 10);

        public static string Text121()
        => cache[121] ?? Decode(121, 1386, 10);

        public static string Text122()
        => cache[122] ?? Decode(122, 1396, 24);

        public static string Text123()
        => cache[123] ?? Decode(123, 1420, 4);

        public static string Text124()
        => cache[124] ?? Decode(124, 1424, 5);

        public static string Text125()
        => cache[125] ?? Decode(125, 1429, 1);

        public static string Text126()
        => cache[126] ?? Decode(126, 1430, 1);

        public static string Text127()
        => cache[127] ?? Decode(127, 1431, 7);

        public static string Text128()
        => cache[128] ?? Decode(128, 1438, 16);

        public static string Text129()
        => cache[129] ?? Decode(129, 1454, 13);

        public static string Text130()
        => cache[130] ?? Decode(130, 1467, 10);

        public static string Text131()
        => cache[131] ?? Decode(131, 1477, 16);

        public static string Text132()
        => cache[132] ?? Decode(132, 1493, 15);

        public static string Text133()
        => cache[133] ?? Decode(133, 1508, 17);

        public static string Text134()
        => cache[134] ?? Decode(134, 1525, 16);

        public static string Text135()
        => cache[135] ?? Decode(135, 1541, 17);

        public static string Text136()
        => cache[136] ?? Decode(136, 1558, 15);

        /// <summary>
        /// 1573 + 39 = 1612, where Text138 begins.
        /// </summary>
        public static string Text137()
        => cache[137] ?? Decode(137, 1573, 39);

        public static string Text138()
        => cache[138] ?? Decode(138, 1612, 5);

        public static string Text139()
        => cache[139] ?? Decode(139, 1617, 14);

        public static string Text140()
        => cache[140] ?? Decode(140, 1631, 25);

        public static string Text141()
        => cache[141] ?? Decode(141, 1656, 13);

        public static string Text142()
        => cache[142] ?? Decode(142, 1669, 4);

        public static string Text143()
        => cache[143] ?? Decode(143, 1673, 3);

        public static string Text144()
        => cache[144] ?? Decode(144, 1676, 8);

        public static string Text145()
        => cache[145] ?? Decode(145, 1684, 9);

        public static string Text146()
        => cache[146] ?? Decode(146, 1693, 10);

        public static string Text147()
        => cache[147] ?? Decode(147, 1703, 29);

        public static string Text148()
        => cache[148] ?? Decode(148, 1732, 21);

        public static string Text149()
        => cache[149] ?? Decode(149, 1753, 20);

        public static string Text150()
        => cache[150] ?? Decode(150, 1773, 26);

        public static string Text151()
        => cache[151] ?? Decode(151, 1799, 24);

        public static string Text152()
        => cache[152] ?? Decode(152, 1823, 16);

        public static string Text153()
        => cache[153] ?? Decode(153, 1839, 31);

        public static string Text154()
        => cache[154] ?? Decode(154, 1870, 5);

        public static string Text155()
        => cache[155] ?? Decode(155, 1875, 6);

        public static string Text156()
        => cache[156] ?? Decode(156, 1881, 14);

        public static string Text157()
        => cache[157] ?? Decode(157, 1895, 4);

        public static string Text158()
        => cache[158] ?? Decode(158, 1899, 6);

        public static string Text159()
        => cache[159] ?? Decode(159, 1905, 25);

        public static string Text160()
        => cache[160] ?? Decode(160, 1930, 4);

        public static string Text161()
        => cache[161] ?? Decode(161, 1934, 5);

        public static string Text162()
        => cache[162] ?? Decode(162, 1939, 11);

        public static string Text163()
        => cache[163] ?? Decode(163, 1950, 6);

        public static string Text164()
        => cache[164] ?? Decode(164, 1956, 7);

        public static string Text165()
        => cache[165] ?? Decode(165, 1963, 7);

        public static string Text166()
        => cache[166] ?? Decode(166, 1970, 7);

        public static string Text167()
        => cache[167] ?? Decode(167, 1977, 9);

        public static string Text168()
        => cache[168] ?? Decode(168, 1986, 6);

        public static string Text169()
        => cache[169] ?? Decode(169, 1992, 11);

        public static string Text170()
        => cache[170] ?? Decode(170, 2003, 8);

        public static string Text171()
        => cache[171] ?? Decode(171, 2011, 3);

        public static string Text172()
        => cache[172] ?? Decode(172, 2014, 2);

        public static string Text173()
        => cache[173] ?? Decode(173, 2016, 7);

        public static string Text174()
        => cache[174] ?? Decode(174, 2023, 40);

        public static string Text175()
        => cache[175] ?? Decode(175, 2063, 12);

        /// <summary>
        /// The 64 bytes from 2075 end at 2139, the offset of Text177.
        /// </summary>
        public static string Text176()
        => cache[176] ?? Decode(176, 2075, 64);

        public static string Text177()
        => cache[177] ?? Decode(177, 2139, 11);

        public static string Text178()
        => cache[178] ?? Decode(178, 2150, 39);

        public static string Text179()
        => cache[179] ?? Decode(179, 2189, 10);

        public static string Text180()
        => cache[180] ?? Decode(180, 2199, 15);

        public static string Text181()
        => cache[181] ?? Decode(181, 2214, 3);

        public static string Text182()
        => cache[182] ?? Decode(182, 2217, 46);

        public static string Text183()
        => cache[183] ?? Decode(183, 2263, 8);

        public static string Text184()
        => cache[184] ?? Decode(184, 2271, 13);

        public static string Text185()
        => cache[185] ?? Decode(185, 2284, 4);

        public static string Text186()
        => cache[186] ?? Decode(186, 2288, 8);

        public static string Text187()
        => cache[187] ?? Decode(187, 2296, 6);

        public static string Text188()
        => cache[188] ?? Decode(188, 2302, 6);

        public static string Text189()
        => cache[189] ?? Decode(189, 2308, 4);

        public static string Text190()
        => cache[190] ?? Decode(190, 2312, 2);

        public static string Text191()
        => cache[191] ?? Decode(191, 2314, 4);

        public static string Text192()
        => cache[192] ?? Decode(192, 2318, 33);

        public static string Text193()
        => cache[193] ?? Decode(193, 2351, 25);

        public static string Text194()
        => cache[194] ?? Decode(194, 2376, 13);

        public static string Text195()
        => cache[195] ?? Decode(195, 2389, 46);

        public static string Text196()
        => cache[196] ?? Decode(196, 2435, 3);

        public static string Text197()
        => cache[197] ?? Decode(197, 2438, 3);

        public static string Text198()
        => cache[198] ?? Decode(198, 2441, 9);

        public static string Text199()
        => cache[199] ?? Decode(199, 2450, 4);

        /// <summary>
        /// Another one-byte slice, at 2454. Text201 follows at 2455.
        /// </summary>
        public static string Text200()
        => cache[200] ?? Decode(200, 2454, 1);

        public static string Text201()
        => cache[201] ?? Decode(201, 2455, 25);

        public static string Text202()
        => cache[202] ?? Decode(202, 2480, 2);

        public static string Text203()
        => cache[203] ?? Decode(203, 2482, 4);

        public static string Text204()
        => cache[204] ?? Decode(204, 2486, 3);

        public static string Text205()
        => cache[205] ?? Decode(205, 2489, 8);

        public static string Text206()
        => cache[206] ?? Decode(206, 2497, 6);

        public static string Text207()
        => cache[207] ?? Decode(207, 2503, 4);

        public static string Text208()
        => cache[208] ?? Decode(208, 2507, 10);

        public static string Text209()
        => cache[209] ?? Decode(209, 2517, 4);

        public static string Text210()
        => cache[210] ?? Decode(210, 2521, 9);

        public static string Text211()
        => cache[211] ?? Decode(211, 2530, 4);

        public static string Text212()
        => cache[212] ?? Decode(212, 2534, 2);

        public static string Text213()
        => cache[213] ?? Decode(213, 2536, 4);

        public static string Text214()
        => cache[214] ?? Decode(214, 2540, 8);

        public static string Text215()
        => cache[215] ?? Decode(215, 2548, 6);

        public static string Text216()
        => cache[216] ?? Decode(216, 2554, 4);

        public static string Text217()
        => cache[217] ?? Decode(217, 2558, 10);

        public static string Text218()
        => cache[218] ?? Decode(218, 2568, 3);

        public static string Text219()
        => cache[219] ?? Decode(219, 2571, 11);

        public static string Text220()
        => cache[220] ?? Decode(220, 2582, 4);

        public static string Text221()
        => cache[221] ?? Decode(221, 2586, 10);

        public static string Text222()
        => cache[222] ?? Decode(222, 2596, 2);

        public static string Text223()
        => cache[223] ?? Decode(223, 2598, 6);

        /// <summary>
        /// The 76 bytes from 2604 end at 2680, the start of Text225.
        /// </summary>
        public static string Text224()
        => cache[224] ?? Decode(224, 2604, 76);

        public static string Text225()
        => cache[225] ?? Decode(225, 2680, 3);

        public static string Text226()
        => cache[226] ?? Decode(226, 2683, 3);

        public static string Text227()
        => cache[227] ?? Decode(227, 2686, 3);

        public static string Text228()
        => cache[228] ?? Decode(228, 2689, 2);

        public static string Text229()
        => cache[229] ?? Decode(229, 2691, 2);

        public static string Text230()
        => cache[230] ?? Decode(230, 2693, 1);

        public static string Text231()
        => cache[231] ?? Decode(231, 2694, 5);

        public static string Text232()
        => cache[232] ?? Decode(232, 2699, 7);

        public static string Text233()
        => cache[233] ?? Decode(233, 2706, 14);

        public static string Text234()
        => cache[234] ?? Decode(234, 2720, 7);

        public static string Text235()
        => cache[235] ?? Decode(235, 2727, 18);

        public static string Text236()
        => cache[236] ?? Decode(236, 2745, 6);

        public static string Text237()
        => cache[237] ?? Decode(237, 2751, 5);

        public static string Text238()
        => cache[238] ?? Decode(238, 2756, 17);

        public static string Text239()
        => cache[239] ?? Decode(239, 2773, 15);

        public static string Text240()
        => cache[240] ?? Decode(240, 2788, 31);

        public static string Text241()
        => cache[241] ?? Decode(241, 2819, 17);

        public static string Text242()
        => cache[242] ?? Decode(242, 2836, 17);

        public static string Text243()
        => cache[243] ?? Decode(243, 2853, 18);

        public static string Text244()
        => cache[244] ?? Decode(244, 2871, 18);

        public static string Text245()
        => cache[245] ?? Decode(245, 2889, 3);

        public static string Text246()
        => cache[246] ?? Decode(246, 2892, 12);

        public static string Text247()
        => cache[247] ?? Decode(247, 2904, 19);

        public static string Text248()
        => cache[248] ?? Decode(248, 2923, 19);

        public static string Text249()
        => cache[249] ?? Decode(249, 2942, 29);

        public static string Text250()
        => cache[250] ?? Decode(250, 2971, 26);

        public static string Text251()
        => cache[251] ?? Decode(251, 2997, 27);

        public static string Text252()
        => cache[252] ?? Decode(252, 3024, 10);

        public static string Text253()
        => cache[253] ?? Decode(253, 3034, 26);

        public static string Text254()
        => cache[254] ?? Decode(254, 3060, 27);

        public static string Text255()
        => cache[255] ?? Decode(255, 3087, 7);

        public static string Text256()
        => cache[256] ?? Decode(256, 3094, 5);

        public static string Text257()
        => cache[257] ?? Decode(257, 3099, 6);

        public static string Text258()
        => cache[258] ?? Decode(258, 3105, 16);

        public static string Text259()
        => cache[259] ?? Decode(259, 3121, 4);

        public static string Text260()
        => cache[260] ?? Decode(260, 3125, 29);

        /// <summary>
        /// The 95 bytes from 3154 end at 3249, where Text262 begins. A slice this long still costs
        /// only one decode, on first use.
        /// </summary>
        public static string Text261()
        => cache[261] ?? Decode(261, 3154, 95);

        public static string Text262()
        => cache[262] ?? Decode(262, 3249, 2);

        public static string Text263()
        => cache[263] ?? Decode(263, 3251, 5);

        public static string Text264()
        => cache[264] ?? Decode(264, 3256, 2);

        public static string Text265()
        => cache[265] ?? Decode(265, 3258, 2);

        public static string Text266()
        => cache[266] ?? Decode(266, 3260, 10);

        /// <summary>
        /// 3270 + 40 = 3310, the offset of Text268.
        /// </summary>
        public static string Text267()
        => cache[267] ?? Decode(267, 3270, 40);

        public static string Text268()
        => cache[268] ?? Decode(268, 3310, 25);

        public static string Text269()
        => cache[269] ?? Decode(269, 3335, 15);

        public static string Text270()
        => cache[270] ?? Decode(270, 3350, 2);

        public static string Text271()
        => cache[271] ?? Decode(271, 3352, 15);

        public static string Text272()
        => cache[272] ?? Decode(272, 3367, 16);

        public static string Text273()
        => cache[273] ?? Decode(273, 3383, 16);

        public static string Text274()
        => cache[274] ?? Decode(274, 3399, 25);

        public static string Text275()
        => cache[275] ?? Decode(275, 3424, 30);

        public static string Text276()
        => cache[276] ?? Decode(276, 3454, 6);

        public static string Text277()
        => cache[277] ?? Decode(277, 3460, 7);

        public static string Text278()
        => cache[278] ?? Decode(278, 3467, 5);

        public static string Text279()
        => cache[279] ?? Decode(279, 3472, 2);

        public static string Text280()
        => cache[280] ?? Decode(280, 3474, 2);

        public static string Text281()
        => cache[281] ?? Decode(281, 3476, 6);

        public static string Text282()
        => cache[282] ?? Decode(282, 3482, 8);

        public static string Text283()
        => cache[283] ?? Decode(283, 3490, 6);

        public static string Text284()
        => cache[284] ?? Decode(284, 3496, 27);

        public static string Text285()
        => cache[285] ?? Decode(285, 3523, 7);

        public static string Text286()
        => cache[286] ?? Decode(286, 3530, 15);

        public static string Text287()
        => cache[287] ?? Decode(287, 3545, 11);

        public static string Text288()
        => cache[288] ?? Decode(288, 3556, 17);

        public static string Text289()
        => cache[289] ?? Decode(289, 3573, 37);

        public static string Text290()
        => cache[290] ?? Decode(290, 3610, 3);

        public static string Text291()
        => cache[291] ?? Decode(291, 3613, 3);

        public static string Text292()
        => cache[292] ?? Decode(292, 3616, 46);

        public static string Text293()
        => cache[293] ?? Decode(293, 3662, 23);

        public static string Text294()
        => cache[294] ?? Decode(294, 3685, 5);

        public static string Text295()
        => cache[295] ?? Decode(295, 3690, 5);

        public static string Text296()
        => cache[296] ?? Decode(296, 3695, 29);

        public static string Text297()
        => cache[297] ?? Decode(297, 3724, 7);

        public static string Text298()
        => cache[298] ?? Decode(298, 3731, 44);

        public static string Text299()
        => cache[299] ?? Decode(299, 3775, 8);

        /// <summary>
        /// At index 300 the running offset has reached 3783, and slot and name numbers still agree.
        /// </summary>
        public static string Text300()
        => cache[300] ?? Decode(300, 3783, 6);

        public static string Text301()
        => cache[301] ?? Decode(301, 3789, 6);

        public static string Text302()
        => cache[302] ?? Decode(302, 3795, 13);

        public static string Text303()
        => cache[303] ?? Decode(303, 3808, 3);

        public static string Text304()
        => cache[304] ?? Decode(304, 3811, 6);

        public static string Text305()
        => cache[305] ?? Decode(305, 3817, 4);

        public static string Text306()
        => cache[306] ?? Decode(306, 3821, 5);

        public static string Text307()
        => cache[307] ?? Decode(307, 3826, 6);

        public static string Text308()
        => cache[308] ?? Decode(308, 3832, 14);

        public static string Text309()
        => cache[309] ?? Decode(309, 3846, 6);

        public static string Text310()
        => cache[310] ?? Decode(310, 3852, 26);

        public static string Text311()
        => cache[311] ?? Decode(311, 3878, 7);

        public static string Text312()
        => cache[312] ?? Decode(312, 3885, 6);

        public static string Text313()
        => cache[313] ?? Decode(313, 3891, 15);

        public static string Text314()
        => cache[314] ?? Decode(314, 3906, 7);

        /// <summary>
        /// At 184 bytes this is the longest slice in the table. 3913 + 184 = 4097, the offset
        /// Text316 uses.
        /// </summary>
        public static string Text315()
        => cache[315] ?? Decode(315, 3913, 184);

        /// <summary>
        /// Begins at 4097, right after the 184-byte slice. 4097 + 6 = 4103 is where Text317 starts.
        /// </summary>
        public static string Text316()
        => cache[316] ?? Decode(316, 4097, 6);

        public static string Text317()
        => cache[317] ?? Decode(317, 4103, 11);

        public static string Text318()
        => cache[318] ?? Decode(318, 4114, 7);

        /// <summary>
        /// The 180 bytes from 4121 end at 4301, the start of Text320.
        /// </summary>
        public static string Text319()
        => cache[319] ?? Decode(319, 4121, 180);

        public static string Text320()
        => cache[320] ?? Decode(320, 4301, 7);

        public static string Text321()
        => cache[321] ?? Decode(321, 4308, 4);

        public static string Text322()
        => cache[322] ?? Decode(322, 4312, 7);

        /// <summary>
        /// The 136 bytes from 4319 end at 4455, the offset of Text324.
        /// </summary>
        public static string Text323()
        => cache[323] ?? Decode(323, 4319, 136);

        public static string Text324()
        => cache[324] ?? Decode(324, 4455, 7);

        public static string Text325()
        => cache[325] ?? Decode(325, 4462, 9);

        public static string Text326()
        => cache[326] ?? Decode(326, 4471, 3);

        public static string Text327()
        => cache[327] ?? Decode(327, 4474, 9);

        /// <summary>
        /// The 52 bytes from 4483 end at 4535, where the one-byte Text329 sits. Text330 follows at
        /// 4536.
        /// </summary>
        public static string Text328()
        => cache[328] ?? Decode(328, 4483, 52);

        public static string Text329()
        => cache[329] ?? Decode(329, 4535, 1);

        /// <summary>
        /// Last accessor, with the highest slot and the highest offset. Its slice runs from 4536 to
        /// 4543, which sets the minimum sizes of both arrays: 331 cache slots and 4543 data bytes.
        /// Adding a text after it means using slot 331 and offset 4543, and enlarging both arrays
        /// to match.
        /// </summary>
        public static string Text330()
        => cache[330] ?? Decode(330, 4536, 7);
    }
}
