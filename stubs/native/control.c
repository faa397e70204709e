/* Stand-in for control.dll, the bank's processing-calendar control (not available): the next processable business
   date after a given date, as Syrinex.Direct.DepositGateway.Common.Utility declares it. The date comes as eight
   ASCII digits MMddyyyy (no terminator); the answer is the next weekday (Monday to Friday) after it, written as
   MMddyyyy plus a NUL, with status 1 (Active). This stand-in knows no bank holidays and no banks: a missing bank
   gives 4 (InvalidBank), a date that is not eight digits of a real date gives 3 (Unknown). The server of the Ex
   form is not consulted. */
#include <stdio.h>
#include <string.h>
#include <time.h>

static unsigned short NextProcessableDate(const char *bank, const char *date, char *returnDate)
{
	struct tm tm;
	int month, day, year, i;

	if (!bank) return 4;
	if (!date || !returnDate) return 3;
	for (i = 0; i < 8; i++)
		if (date[i] < '0' || date[i] > '9') return 3;
	if (sscanf(date, "%2d%2d%4d", &month, &day, &year) != 3) return 3;
	memset(&tm, 0, sizeof tm);
	tm.tm_mon = month - 1; tm.tm_mday = day; tm.tm_year = year - 1900; tm.tm_hour = 12;
	if (mktime(&tm) == (time_t)-1 || tm.tm_mon != month - 1 || tm.tm_mday != day) return 3;
	do {
		tm.tm_mday++;
		mktime(&tm);
	} while (tm.tm_wday == 0 || tm.tm_wday == 6);
	snprintf(returnDate, 9, "%02d%02d%04d", tm.tm_mon + 1, tm.tm_mday, tm.tm_year + 1900);
	return 1;
}

unsigned short CtrlRetrieveNextProcessableDate(int hwnd, const char *bank, const char *date, char *returnDate)
{
	(void)hwnd;
	return NextProcessableDate(bank, date, returnDate);
}

unsigned short CtrlRetrieveNextProcessableDateEx(int hwnd, const char *bank, const char *date, char *returnDate, const char *server)
{
	(void)hwnd; (void)server;
	return NextProcessableDate(bank, date, returnDate);
}
