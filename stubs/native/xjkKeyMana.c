/* Stand-in for the xjkKeyMana USB dongle library. No dongle is attached here: opening the key
   always fails. */
int xjkOpenKeyEx(const unsigned char *user, const unsigned char *password)
{
    return 0;
}
