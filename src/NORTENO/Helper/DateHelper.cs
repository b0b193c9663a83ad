using System;

namespace NORTENO.Helper
{
    public static class DateHelper
    {
		/// <summary>
		/// Returns the number of working days rounded down between two dates (inclusive)
		/// Assumes Mon-Fri are working days
		/// </summary>
		public static int GetCountWorkingDays(DateTime startDate, DateTime endDate, string matrixString = "")
		{
			// Swapping gives the same result for either argument order.
			if (endDate < startDate)
			{
				// SWAP the dates
				DateTime tempDate = startDate;
				startDate = endDate;
				endDate = tempDate;
			}

			string TOTAL_MATRIX = string.IsNullOrEmpty(matrixString) ? "1234555512344445123333451222234511112345001234550" : matrixString;

			int workingDaysPerWeek = 5; // Work days 'Monday', 'Tuesday', 'Wednesday', 'Thursday', 'Friday'

			// 5 days for each whole week between the two calendar dates (times of day aside), plus
			// the digit at 7 * start weekday + end weekday, with Monday as 0; Monday to Wednesday reads index 2.
			return (workingDaysPerWeek * ((int)(endDate.Date - startDate.Date).TotalDays / 7)) + int.Parse(TOTAL_MATRIX.Substring(7 * (((int)startDate.DayOfWeek + 6) % 7) + ((int)endDate.DayOfWeek + 6) % 7, 1));
		}
    }
}
