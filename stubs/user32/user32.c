/* Stand-in for the Windows API library user32.dll, built into libuser32.so so that Mono finds it for
   DllImport("user32.dll"). It holds only the functions that the parts call at run time. */
#include <string.h>

/* There is no speaker to sound: the beep is accepted and nothing happens. */
int MessageBeep(unsigned int uType)
{
    (void)uType;
    return 1;
}

/* No key is held or toggled: every entry of the 256-byte state is 0. */
int GetKeyboardState(unsigned char *lpKeyState)
{
    memset(lpKeyState, 0, 256);
    return 1;
}
