namespace VallaLix
{
    using System;
    using System.Runtime.InteropServices;
    using Dorneno.DornenoSec;

    // The Following are constants used to instruct the printer how to use the paper, i.e., what predefined size?, what orientation?, etc.
    /// <summary>
    /// PageOrientation is an enumerator to be used in sett the paper orientation.
    /// </summary>
    [ComVisible(false)]
    public enum PageOrientation
    {
        //Defines the paper orientation
        DMORIENT_PORTRAIT = 1,
        /// <summary>
        /// Stored in dmOrientation, a short, so a cast is needed:
        /// (short)PageOrientation.DMORIENT_LANDSCAPE is 2.
        /// </summary>
        DMORIENT_LANDSCAPE = 2,
    }

    /// <summary>
    /// <para>PaperSize is an enumerator to be used in sett the paper size.</para>
    /// </summary>
    [ComVisible(false)]
    public enum PaperSize
    {
        //Defines the paper size
        DMPAPER_FIRST = 1,
        /// <summary>
        /// DMPAPER_FIRST and DMPAPER_LETTER share 1, so ToString or Enum.GetName on 1 may return
        /// either name. Compare these by value, not by name.
        /// </summary>
        DMPAPER_LETTER = 1,
        DMPAPER_LETTERSMALL = 2,
        DMPAPER_TABLOID = 3,
        DMPAPER_LEDGER = 4,
        DMPAPER_LEGAL = 5,
        DMPAPER_STATEMENT = 6,
        DMPAPER_EXECUTIVE = 7,
        DMPAPER_A3 = 8,
        /// <summary>
        /// Cast to short for dmPaperSize: (short)PaperSize.DMPAPER_A4 is 9. No member has 0, which
        /// dmPaperSize uses for a size taken from dmPaperLength and dmPaperWidth.
        /// </summary>
        DMPAPER_A4 = 9,
        DMPAPER_A4SMALL = 10,
        DMPAPER_A5 = 11,
        DMPAPER_B4 = 12,
        DMPAPER_B5 = 13,
        DMPAPER_FOLIO = 14,
        DMPAPER_QUARTO = 15,
        DMPAPER_10X14 = 16,
        DMPAPER_11X17 = 17,
        DMPAPER_NOTE = 18,
        DMPAPER_ENV_9 = 19,
        DMPAPER_ENV_10 = 20,
        DMPAPER_ENV_11 = 21,
        DMPAPER_ENV_12 = 22,
        DMPAPER_ENV_14 = 23,
        DMPAPER_CSHEET = 24,
        DMPAPER_DSHEET = 25,
        DMPAPER_ESHEET = 26,
        DMPAPER_ENV_DL = 27,
        DMPAPER_ENV_C5 = 28,
        DMPAPER_ENV_C3 = 29,
        DMPAPER_ENV_C4 = 30,
        DMPAPER_ENV_C6 = 31,
        DMPAPER_ENV_C65 = 32,
        DMPAPER_ENV_B4 = 33,
        DMPAPER_ENV_B5 = 34,
        DMPAPER_ENV_B6 = 35,
        DMPAPER_ENV_ITALY = 36,
        DMPAPER_ENV_MONARCH = 37,
        DMPAPER_ENV_PERSONAL = 38,
        DMPAPER_FANFOLD_US = 39,
        DMPAPER_FANFOLD_STD_GERMAN = 40,
        DMPAPER_FANFOLD_LGL_GERMAN = 41,
        /// <summary>
        /// Aliases the highest size (41), so FIRST &lt;= v &lt;= LAST accepts 1 through 41. A size
        /// added above 41 needs LAST moved with it.
        /// </summary>
        DMPAPER_LAST = 41,
    }

    /// <summary>
    /// <para>PaperSource is an enumerator that defines where the paper come from.</para>
    /// </summary>
    [ComVisible(false)]
    public enum PaperSource
    {
        //Defines the Paper Source
        DMBIN_UPPER = 1,
        /// <summary>
        /// Bin values go into dmDefaultSource, also a short.
        /// </summary>
        DMBIN_LOWER = 2,
        DMBIN_MIDDLE = 3,
        DMBIN_MANUAL = 4,
        DMBIN_ENVELOPE = 5,
        DMBIN_ENVMANUAL = 6,
        DMBIN_AUTO = 7,
        DMBIN_TRACTOR = 8,
        DMBIN_SMALLFMT = 9,
        DMBIN_LARGEFMT = 10,
        DMBIN_LARGECAPACITY = 11,
        /// <summary>
        /// 12 and 13 have no member, so Enum.IsDefined is false for them.
        /// </summary>
        DMBIN_CASSETTE = 14,
        DMBIN_FORMSOURCE = 15,

        /// <summary>
        /// Negative members are print quality levels for dmPrintQuality, not trays; a positive
        /// dmPrintQuality is read as a resolution. Enum.IsDefined(typeof(PaperSource), -1) is true,
        /// so membership alone does not show a value is a tray.
        /// </summary>
        DMRES_DRAFT = (-1),
        DMRES_LOW = (-2),
        DMRES_MEDIUM = (-3),
        DMRES_HIGH = (-4),
    }

    /// <summary>
    /// <para>PageDuplex is an enumerator to be used to defines duplex printing.</para>
    /// </summary>
    [ComVisible(false)]
    public enum PageDuplex
    {
        DMDUP_SIMPLEX = 1,
        /// <summary>
        /// As the dmDuplex notes say, VERTICAL (2) is short-edge and HORIZONTAL (3) is long-edge.
        /// The numbers do not follow the alphabetical order of the names.
        /// </summary>
        DMDUP_VERTICAL = 2,
        DMDUP_HORIZONTAL = 3,
    }
    
    /// <summary>
    /// The DEVMODE structure contains information about the initialization and environment of a printer.
    /// </summary>
    [ComVisible(false)]
    public struct DEVMODE
    {
        /// <summary>
        /// The name of the device that the driver supports; for example, "PCL/HP LaserJet" in the case of 
        /// PCL/HP LaserJet. This string is unique among device drivers. 
        /// Note that this name may be truncated to fit in the dmDeviceName array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName;

        /// <summary>
        /// <para>Specifies the version number of the initialization data specification on which the structure is based. To ensure the correct version is used for any operating system, use DM_SPECVERSION.</para>
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short dmSpecVersion;

        /// <summary>
        /// The printer driver version number assigned by the printer driver developer.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short dmDriverVersion;

        /// <summary>
        /// The size, in bytes, of the DEVMODE structure. If an application manipulates only the driver-independent
        /// portion of the data, it can use the dmSize member to determine the length of the structure without 
        /// having to account for different versions.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short dmSize;

        /// <summary>
        /// Indicates the number of bytes of private driver data that follow this structure. If a device driver does
        /// not use device-independent data, the dmDriverExtra member can be 0.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short dmDriverExtra;

        /// <summary>
        /// Determines whether the structure contains informations about orientation, paper size, paper length, paper width, 
        /// scaling, color, and resolution. 
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmFields;

        /// <summary>
        /// Selects the orientation of the paper. This member can be either DMORIENT_PORTRAIT (1) or DMORIENT_LANDSCAPE (2).
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmOrientation;

        
        /// <summary>
        /// Selects the size of the paper to print on. 
        /// This member can be set to zero if the length and width of the paper are both set by the dmPaperLength and dmPaperWidth members. Otherwise, the dmPaperSize member can be set to one of the following predefined values. 
        /// DMPAPER_LETTER       Letter, 8 1/2 x 11 in 
        /// DMPAPER_LETTERSMALL       Letter Small, 8 1/2 x 11 in 
        /// DMPAPER_TABLOID       Tabloid, 11 x 17 in 
        /// DMPAPER_LEDGER       Ledger, 17 x 11 in 
        /// DMPAPER_LEGAL       Legal, 8 1/2 x 14 in 
        /// DMPAPER_STATEMENT       Statement, 5 1/2 x 8 1/2 in 
        /// DMPAPER_EXECUTIVE       Executive, 7 1/4 x 10 1/2 in 
        /// DMPAPER_A3       A3 Sheet, 297 x 420 mm 
        /// DMPAPER_A4       A4 Sheet, 210 x 297 mm 
        /// DMPAPER_A4SMALL       A4 Small Sheet, 210 x 297 mm 
        /// DMPAPER_A5       A5 Sheet, 148 x 210 mm 
        /// DMPAPER_B4       B4 Sheet, 250 x 354 mm 
        /// DMPAPER_B5       B5 Sheet, 182 x 257-mm 
        /// DMPAPER_FOLIO       Folio, 8-1/2 x 13-in 
        /// DMPAPER_QUARTO       Quarto, 215 x 275-mm 
        /// DMPAPER_10X14       10x14-in 
        /// DMPAPER_11X17       11x17-in 
        /// DMPAPER_NOTE       Note, 8 1/2 x 11 in 
        /// DMPAPER_ENV_9       Envelope #9, 3 7/8 x 8 7/8 
        /// DMPAPER_ENV_10       Envelope #10, 4 1/8 x 9 1/2 
        /// DMPAPER_ENV_11       Envelope #11, 4 1/2 x 10 3/8 
        /// DMPAPER_ENV_12       Envelope #12 4 \276 x 11 
        /// DMPAPER_ENV_14       Envelope #14, 5 x 11 1/2 
        /// DMPAPER_CSHEET       C size sheet 
        /// DMPAPER_DSHEET       D size sheet 
        /// DMPAPER_ESHEET       E size sheet 
        /// DMPAPER_ENV_DL       Envelope DL 110 x 220mm 
        /// DMPAPER_ENV_C5       Envelope C5 162 x 229 mm 
        /// DMPAPER_ENV_C3       Envelope C3  324 x 458 mm 
        /// DMPAPER_ENV_C4       Envelope C4  229 x 324 mm 
        /// DMPAPER_ENV_C6       Envelope C6  114 x 162 mm 
        /// DMPAPER_ENV_C65       Envelope C65 114 x 229 mm 
        /// DMPAPER_ENV_B4       Envelope B4  250 x 353 mm 
        /// DMPAPER_ENV_B5       Envelope B5  176 x 250 mm 
        /// DMPAPER_ENV_B6       Envelope B6  176 x 125 mm 
        /// DMPAPER_ENV_ITALY       Envelope 110 x 230 mm 
        /// DMPAPER_ENV_MONARCH       Envelope Monarch 3.875 x 7.5 in 
        /// DMPAPER_ENV_PERSONAL       6 3/4 Envelope, 3 5/8 x 6 1/2 in 
        /// DMPAPER_FANFOLD_US       US Std Fanfold, 14 7/8 x 11 in 
        /// DMPAPER_FANFOLD_STD_GERMAN       German Std Fanfold, 8 1/2 x 12 in 
        /// DMPAPER_FANFOLD_LGL_GERMAN       German Legal Fanfold, 8 1/2 x 13 in
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmPaperSize;

        /// <summary>
        /// Paper length, in tenths of a millimeter. This value overrides the length implied by dmPaperSize.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmPaperLength;

        /// <summary>
        /// Paper width, in tenths of a millimeter. This value overrides the width implied by dmPaperSize.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmPaperWidth;

        /// <summary>
        /// The factor by which the printed output is to be scaled. The apparent page size is scaled from the actual page 
        /// size by a factor of dmScale / 100. 
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmScale;

        /// <summary>
        /// Specifies the number of copies printed if the device supports multiple-page copies.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmCopies;

        /// <summary>
        /// Specifies the default source of paper. 
        /// If the printer supports a paper-source table, the dmDefaultSource value should be one of the following values: 
        /// DMBIN_UPPER       Upper bin 
        /// DMBIN_LOWER       Lower bin 
        /// DMBIN_MIDDLE       Middle bin 
        /// DMBIN_MANUAL       Manual feed 
        /// DMBIN_ENVELOPE       Envelope feed 
        /// DMBIN_ENVMANUAL       Manual envelope feed 
        /// DMBIN_AUTO       Auto bin select 
        /// DMBIN_TRACTOR       Tractor feed 
        /// DMBIN_SMALLFMT       Small format (such as A6) 
        /// DMBIN_LARGEFMT       Large format (such as B-size sheets) 
        /// DMBIN_LARGECAPACITY       Large paper capacity 
        /// DMBIN_CASSETTE       Cassette paper source 
        /// DMBIN_FORMSOURCE       Printer form tray (the form trays are sources for paper that is to be preprinted with letterheads, logos, and so forth.)
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmDefaultSource;

        /// <summary>
        /// Specifies the color resolution of the printer's current mode. If the printer can render text in resolutions other than square pixels (aspect ratios), the dmPrintQuality member value specifies the horizontal resolution (the number of dots per horizontal unit). 
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmPrintQuality;

        /// <summary>
        /// Toggles color printing. The dmColor member can be either DMCOLOR_COLOR (1) or DMCOLOR_MONOCHROME (2)
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmColor;

        /// <summary>
        /// Selects duplex or double-sided printing for printers capable of duplex printing. This member can be one of the following values. 
        /// DMDUP_SIMPLEX       Normal (simplex) printing. 
        /// DMDUP_HORIZONTAL       Horizontal (long-edge) duplex printing. 
        /// DMDUP_VERTICAL       Vertical (short-edge) duplex printing.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmDuplex;

        /// <summary>
        /// For printers that are capable of printing TrueType fonts, the dmYResolution member indicates the number of dots per inch (DPI) along the Y axis. The X resolution can be specified by using the dmPrintQuality member.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmYResolution;

        /// <summary>
        /// For printers that are capable of printing TrueType fonts, the dmTTOption member specifies how TrueType fonts should be printed. This member can be one of the following values: 
        /// DMTT_BITMAP       Prints TrueType fonts as graphics. This is the default action for dot-matrix printers. 
        /// DMTT_DOWNLOAD       Downloads TrueType fonts as soft fonts. This is the default action for Hewlett-Packard printers that use Printer Command Language (PCL). 
        /// DMTT_DOWNLOAD_OUTLINE       Downloads TrueType fonts as outline soft fonts. 
        /// DMTT_SUBDEV       Substitutes device fonts for TrueType fonts. This is the default action for PostScript printers. 
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmTTOption;

        /// <summary>
        /// Determines whether collation should be used when printing multiple copies. This member can be either DMCOLLATE_TRUE (1) or DMCOLLATE_FALSE (0).
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short dmCollate;

        /// <summary>
        /// <para>A null-terminated string that specifies the name of the form to use; for example, Letter or Legal. This member can specify a form that is not supported by the current printer.</para>
        /// <para>
        ///     This string is limited to 32 bytes. Forms can be added, deleted, or renamed by using the AddForm, DeleteForm, or SetForm functions. Use EnumForms to retrieve an array of form structures that contain information about the forms that are currently available for the system.
        /// </para>
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmFormName;

        /// <summary>
        /// The number of pixels per logical inch. Printer drivers do not use this member.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short dmLogPixels;

        /// <summary>
        /// The color resolution, in bits per pixel, of the display device (for example: 4 bits for 16 colors, 8 bits for 256 colors, or 16 bits for 65,536 colors.)
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmBitsPerPel;

        /// <summary>
        /// The width, in pixels, of the visible device surface.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmPelsWidth;

        /// <summary>
        /// The height, in pixels, of the visible device surface.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmPelsHeight;

        /// <summary>
        /// The display device's flag word. The following values are defined. If a bit is set, the display device has the corresponding characteristic. If the bit is clear, the display device does not have the corresponding characteristic.
        /// DM_INTERLACED Display is interlaced.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmNup;

        /// <summary>
        /// The frequency, in hertz (cycles per second), of the display device in a particular mode.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmDisplayFrequency;

        /// <summary>
        /// Specifies how ICM is handled. For a non-ICM application, this member determines if ICM is enabled or disabled. For ICM applications, Windows examines this member to determine how to handle ICM support. 
        /// DMICMMETHOD_DEVICE       Device performs ICM, if supported; otherwise, no color matching is performed. 
        /// DMICMMETHOD_DRIVER       Driver handles ICM; if driver does not support ICM, lets the minidriver or Windows handle the request, and return the last error. 
        /// DMICMMETHOD_NONE       Disables ICM 
        /// DMICMMETHOD_SYSTEM       Lets Windows perform ICM, if supported by the minidriver, otherwise color matching is performed. This is the default.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmICMMethod;

        /// <summary>
        /// Specifies which of the three possible color matching methods, or intents, should be used by default. This member is primarily for non-ICM applications. ICM applications can establish intents by using the ICM functions. 
        /// DMICM_COLORMETRIC       Color matching should optimize to match the exact color requested. This value is the most appropriate choice for sample creation or corporate color traceability, where an exact color match is the highest priority.
        /// DMICM_CONTRAST       Color matching should optimize for color contrast. This value is the most appropriate choice for scanned or photographic images because of the dynamic range of film or scanners. This value is typically used when high quality is more important than exact color matching.
        /// DMICM_SATURATE       Color matching should optimize for color saturation. This value is the most appropriate choice when dithering is used. Images with large solid colored areas, such as charts, graphs, and business graphics benefit from more saturated color translation.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmICMIntent;

        /// <summary>
        /// This member indicates the type of medium being printed on. In addition to the types of plain paper specified in the original version of the structure, such as standard or letterhead, the printer may have media capable of automatic sensing (DMMEDIA_AUTO). This instructs the printer to examine the print medium before starting the print job. If not supported by the printer, most printer drivers translate DMMEDIA_AUTO to DMMEDIA_STANDARD. 
        /// DMMEDIA_STANDARD       Plain paper 
        /// DMMEDIA_GLOSSY       Glossy paper 
        /// DMMEDIA_TRANSPARENCY       Transparent film 
        /// DMMEDIA_AUTO       Auto sensor 
        /// DMMEDIA_USER       Specifies paper from this user's media table.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmMediaType;

        /// <summary>
        /// Specifies how dithering is to be done. No matter what printing method is used, output color quality is degraded as the device resolution decreases. By adjusting the dithering when using low-end color printers, a clearer image containing smoother colors can usually be output. This member can be one of the following values. 
        /// DMDITHER_COARSE       Larger dither pattern. 
        /// DMDITHER_FINE       Finer dither pattern. 
        /// DMDITHER_GRAYSCALE       Device does grayscale conversion. 
        /// DMDITHER_NONE       No dithering. 
        /// DMDITHER_LINEART       Monochrome dithering.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmDitherType;

        // These members are defined by the printer driver; the printer driver defines the members if it requires additional device-context information. The driver then writes data to these members. The system ignores these members.
        [MarshalAs(UnmanagedType.U4)]
        public int dmReserved1;

        /// <summary>
        /// DEVMODE has no StructLayout, so the C# struct default, sequential, applies. ByValTStr
        /// with the default ANSI charset gives each name 32 bytes, which pairs this type with the
        /// ANSI entry points. dmDeviceName fills 0-31, four 16-bit fields end at 40, dmFields sits
        /// at 40, and thirteen shorts run from 44 to 70. dmFormName fills 70-101, dmLogPixels is at
        /// 102, and eleven 32-bit fields follow from 104. So Marshal.SizeOf(typeof(DEVMODE)) is
        /// 148. Reordering, adding or resizing any field shifts every later offset. The driver
        /// heeds a member only when its dmFields bit is set. The dmDriverExtra bytes of driver data
        /// follow the structure in memory and are not part of this type.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int dmReserved2;
    }

    // In winspool.drv, there is a call to "OpenPrinter", which allows you to pass in "NULL" for this structure. HOWEVER, if that is the case, "TOO
    // BAD!", because none of the other printer functions work. You HAVE to pass this in to "OpenPrinter" and get back a handle in order to proceed.
    //
    [ComVisible(false)]
    [StructLayout(LayoutKind.Sequential)]
    public struct PRINTER_DEFAULTS
    {
        /// <summary>
        /// The two pointers are pointer-sized, so the structure marshals to 12 bytes in a 32-bit
        /// process and 24 in a 64-bit one. IntPtr.Zero here passes a null pointer.
        /// </summary>
        public IntPtr pDatatype;
        public IntPtr pDevMode;
        /// <summary>
        /// The access rights requested when the printer is opened. The returned handle allows only
        /// operations these rights cover.
        /// </summary>
        public int DesiredAccess;
    }
    
    /// <summary>
    /// Level-2 printer record, marshalled from a buffer filled by the spooler. Every string is
    /// LPStr, so the buffer must come from the ANSI entry points. Order is fixed: thirteen
    /// pointer-sized fields, then eight 32-bit ints. That is 84 bytes in a 32-bit process and 136
    /// in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct PRINTER_INFO_2 
    {
        /// <summary>
        /// Marshalling copies each string into a managed string, and a null pointer becomes null.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string pServerName;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pPrinterName;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pShareName;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pPortName;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pDriverName;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pComment;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pLocation;
        /// <summary>
        /// Not copied. It points into the spooler buffer, so read it with Marshal.PtrToStructure
        /// into DEVMODE only while that buffer is still allocated.
        /// </summary>
        public IntPtr pDevMode;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pSepFile;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pPrintProcessor;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pDatatype;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pParameters;
        /// <summary>
        /// Also a raw pointer into the same buffer, valid only as long as that buffer is.
        /// </summary>
        public IntPtr pSecurityDescriptor;
        /// <summary>
        /// Attributes and Status are bit masks: test single bits rather than comparing whole
        /// values.
        /// </summary>
        public int Attributes;
        public int Priority;
        public int DefaultPriority;
        public int StartTime;
        public int UntilTime;
        public int Status;
        /// <summary>
        /// A count taken when the buffer was filled, not kept up to date.
        /// </summary>
        public int cJobs;
        public int AveragePPM;
    }
}
