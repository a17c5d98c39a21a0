/* Stand-in for the native analytics plugin (not here). Plain: it prints each call with the event
   name and every argument. */
#include <stdio.h>

static void say(const char *entry, const char *eventName, int nArgs, const char **args, const char *extra)
{
    printf("[UnityAnalytics] %s(%s%s", entry, eventName, extra);
    for (int i = 0; i < nArgs; i++) {
        printf(", %s", args[i]);
    }
    printf(")\n");
    fflush(stdout);
}

void _Analytics_init(const char *flurryAppId, const char *countlyServer, const char *countlyAppKey)
{
    printf("[UnityAnalytics] _Analytics_init(%s, %s, %s)\n", flurryAppId, countlyServer, countlyAppKey);
    fflush(stdout);
}

void _Analytics_logEvent(int nArgs, const char *name, const char **args) { say("_Analytics_logEvent", name, nArgs, args, ""); }
void _Analytics_logEventBegin(int nArgs, const char *name, const char **args) { say("_Analytics_logEventBegin", name, nArgs, args, ""); }
void _Analytics_logEventEnd(int nArgs, const char *name, const char **args) { say("_Analytics_logEventEnd", name, nArgs, args, ""); }
void _Analytics_logEventFlurry(int nArgs, const char *name, const char **args) { say("_Analytics_logEventFlurry", name, nArgs, args, ""); }
void _Analytics_logEventFlurryBegin(int nArgs, const char *name, const char **args) { say("_Analytics_logEventFlurryBegin", name, nArgs, args, ""); }
void _Analytics_logEventFlurryEnd(int nArgs, const char *name, const char **args) { say("_Analytics_logEventFlurryEnd", name, nArgs, args, ""); }

void _Analytics_logEventCountly(int nArgs, const char *name, int count, double sum, const char **args)
{
    char extra[64];
    snprintf(extra, sizeof extra, ", count %d, sum %g", count, sum);
    say("_Analytics_logEventCountly", name, nArgs, args, extra);
}
