/*
 * Defines one enumeration of numeric result codes in two ranges, 0 to 37 and 257 to 266, plus a
 * catch-all of 0xFFFF. SUCCESS is the only zero member, so every other member is nonzero.
 */
namespace Normevio {
    public enum ESDError {
        /// <summary>
        /// Zero is also the default value of any ESDError field or array element that is never
        /// assigned, so such a value reads as SUCCESS.
        /// </summary>
        SUCCESS                         = 0,
        WRONG_NUMBER_OF_FIELDS          = 1,
        FIELD_TOO_LONG                  = 2,
        FIELD_TOO_SMALL                 = 3,
        FIELD_FIXED_SIZE_MISMATCH       = 4,
        FIELD_RANGE_OR_TYPE_CHECK_FAIL  = 5,
        BAD_REQUEST_CODE                = 6,
        /// <summary>
        /// Values 7 and 8 have no member, so casting either number to ESDError gives an unnamed
        /// value whose ToString is just the digits.
        /// </summary>
        PRINTING_TYPE_BAD               = 9,
        CANNOT_EXECUTE_WITH_OPEN_DAY    = 10,
        RTC_PROGRAMMING_REQUIRES_JUMPER = 11,
        RTC_INVALID_DATE_TIME           = 12,
        NO_RECORDS_IN_FISCAL_PERIOD     = 13,
        DEVICE_BUSY                     = 14,
        NO_MORE_HEADER_RECORDS_ALLOWED  = 15,
        CANNOT_EXECUTE_WITH_OPEN_BLOCK  = 16,
        BLOCK_NOT_OPEN                  = 17,
        BAD_DATA_STREAM                 = 18,
        BAD_SIGNATURE_FIELD             = 19,
        Z_CLOSURE_TIME_LIMIT            = 20,
        Z_CLOSURE_NOT_FOUND             = 21,
        Z_CLOSURE_RECORD_BAD            = 22,
        USER_BROWSING_IN_PROGRESS       = 23,
        SIGNATURE_DAILY_LIMIT           = 24,
        PRINTER_PAPER_END               = 25,
        PRINTER_OFFLINE                 = 26,
        FISCAL_UNIT_OFFLINE             = 27,
        FATAL_HARDWARE_ERROR            = 28,
        FISCAL_UNIT_FULL                = 29,
        NO_DATA_FOR_SIGNATURE           = 30,
        SIGNATURE_NOT_EXIST             = 31,
        BATTERY_FAULT                   = 32,
        RECOVERY_IN_PROGRESS            = 33,
        RECOVERY_ONLY_AFTER_CMOS_RESET  = 34,
        RTC_NEEDS_PROGRAMMING           = 35,
        Z_CLOSURE_DATE_WARNING          = 36,
        BAD_CHARACTER_IN_STREAM         = 37,

        // other
        PORT_NOT_OPEN                   = 257,
        /// <summary>
        /// Codes from here on start above 255, so none fits in a byte and none overlaps the 0 to 37
        /// group.
        /// </summary>
        TIMEOUT                         = 258,
        PING_TIMEOUT                    = 259,
        NACK                            = 260,
        WRONG_START_BYTE                = 261,
        INVALID_STATUS                  = 262,
        CRC                             = 263,
        INCORECT_INPUT_DATA             = 264,
        BAD_INPUT_DATA                  = 265,
        BAD_RESPONSE                    = 266,
        /// <summary>
        /// 0xFFFF is 65535, the largest unsigned 16-bit number. The underlying type is still int,
        /// so larger numbers can also be cast to ESDError.
        /// </summary>
        UNKNOWN                         = 0xFFFF,
    }
}
