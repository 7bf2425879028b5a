/*
 * Stand-in for the two outside programs that the launcher starts: the simulator's monitoring
 * server (SimSocketMonitoringServer.exe) and Wireshark (Wireshark.exe). The build compiles it
 * under both names. It captures and serves nothing: it prints its name and arguments, then runs
 * until it is ended.
 */
#include <stdio.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    for (int i = 0; i < argc; i++) {
        printf(i == 0 ? "%s" : " %s", argv[i]);
    }
    printf("\n");
    fflush(stdout);
    for (;;) {
        pause();
    }
}
