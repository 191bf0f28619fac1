/* Stand-in for CLME20.exe, the main program that CLMESync and TMSSync start with "mydata". It is not
   that program: it shows the arguments it got and stays open until it is ended. Built as CLME20.exe,
   its process is named CLME20, the name the launchers look for. */
#include <stdio.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    printf("CLME20 stand-in, arguments:");
    for (int i = 1; i < argc; i++)
        printf(" %s", argv[i]);
    printf("\n");
    fflush(stdout);
    for (;;)
        pause();
}
