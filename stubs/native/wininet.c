/* Stand-in for wininet's InternetGetConnectedState: connected when a network interface other than
   loopback is up. */
#include <dirent.h>
#include <stdio.h>
#include <string.h>

int InternetGetConnectedState(int description, int reserved)
{
    DIR *d = opendir("/sys/class/net");
    struct dirent *e;
    int up = 0;
    if (!d) return 0;
    while (!up && (e = readdir(d))) {
        char path[512], state[16] = "";
        FILE *f;
        if (e->d_name[0] == '.' || strcmp(e->d_name, "lo") == 0) continue;
        snprintf(path, sizeof path, "/sys/class/net/%s/operstate", e->d_name);
        if ((f = fopen(path, "r"))) {
            up = fscanf(f, "%15s", state) == 1 && strcmp(state, "up") == 0;
            fclose(f);
        }
    }
    closedir(d);
    return up;
}
