/* Stand-in for the native ad plugin (not here). Plain: it prints each call with its arguments,
   keeps what a getter reads back (the settings JSON, the interstitial block time) and answers that
   an ad is always ready and that none is on screen unless a test puts one there. It never calls
   the game back. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char *s_settings;
static int s_blockTime;

#define SAY(...) do { printf("[UnityAdFramework] " __VA_ARGS__); printf("\n"); fflush(stdout); } while (0)

void _AdFramework_init(const char *gameObjectName, const char *appId, const char *token, const char *unitId)
{ SAY("_AdFramework_init(%s, %s, %s, %s)", gameObjectName, appId, token, unitId); }

void _AdFramework_drainMessageQueue(void) { SAY("_AdFramework_drainMessageQueue()"); }
void _AdFramework_kill(void) { SAY("_AdFramework_kill()"); }

void _AdFramework_setRewardCallbacks(const char *object, const char *queued, const char *given, const char *purchase, const char *audio)
{ SAY("_AdFramework_setRewardCallbacks(%s, %s, %s, %s, %s)", object, queued, given, purchase, audio); }

void _AdFramework_setNewData(const char *data)
{
    free(s_settings);
    s_settings = strdup(data ? data : "");
    SAY("_AdFramework_setNewData(%s)", s_settings);
}

int _AdFramework_showOfferWall(const char *location) { SAY("_AdFramework_showOfferWall(%s) -> 1", location); return 1; }
int _AdFramework_canShowOfferWall(const char *location) { SAY("_AdFramework_canShowOfferWall(%s) -> 1", location); return 1; }
int _AdFramework_showInterstitial(const char *location) { SAY("_AdFramework_showInterstitial(%s) -> 1", location); return 1; }
int _AdFramework_canShowInterstitial(const char *location) { SAY("_AdFramework_canShowInterstitial(%s) -> 1", location); return 1; }

int _AdFramework_showRewardedVideo(const char *location, const char *currency)
{ SAY("_AdFramework_showRewardedVideo(%s, %s) -> 1", location, currency); return 1; }

int _AdFramework_canShowRewardedVideo(const char *location) { SAY("_AdFramework_canShowRewardedVideo(%s) -> 1", location); return 1; }
void _AdFramework_enableVideoLogMessages(int enable) { SAY("_AdFramework_enableVideoLogMessages(%d)", enable); }

void _AdFramework_enableOfferWallVCSCheck(int enable, float tickTimer)
{ SAY("_AdFramework_enableOfferWallVCSCheck(%d, %g)", enable, tickTimer); }

int _AdFramework_getInterstitialAvailableTime(const char *location) { SAY("_AdFramework_getInterstitialAvailableTime(%s) -> 0", location); return 0; }
int _AdFramework_getRewardedVideoAvailableTime(const char *location) { SAY("_AdFramework_getRewardedVideoAvailableTime(%s) -> 0", location); return 0; }
int _AdFramework_getInterstitialsRemaining(const char *location) { SAY("_AdFramework_getInterstitialsRemaining(%s) -> 0", location); return 0; }
int _AdFramework_getRewardedVideosRemaining(const char *location) { SAY("_AdFramework_getRewardedVideosRemaining(%s) -> 0", location); return 0; }

/* The number stored under "currency": in the settings, 0 when there is none. */
int _AdFramework_getRewardForNonPremiumCurrency(const char *currency)
{
    int reward = 0;
    size_t length = strlen(currency);
    const char *p = s_settings;
    while (p && (p = strstr(p, currency)) != NULL) {
        const char *q = p + length;
        if (p > s_settings && p[-1] == '"' && *q == '"') {
            for (q++; *q == ' '; q++) { }
            if (*q == ':') { reward = atoi(q + 1); break; }
        }
        p = q;
    }
    SAY("_AdFramework_getRewardForNonPremiumCurrency(%s) -> %d", currency, reward);
    return reward;
}

void _AdFramework_setBannerTransitionTimes(float showDuration, float hideDuration)
{ SAY("_AdFramework_setBannerTransitionTimes(%g, %g)", showDuration, hideDuration); }

int _AdFramework_showAdBanner(const char *location) { SAY("_AdFramework_showAdBanner(%s) -> 1", location); return 1; }
void _AdFramework_hideAdBanner(void) { SAY("_AdFramework_hideAdBanner()"); }
void _AdFramework_setDeviceOrientation(int portrait) { SAY("_AdFramework_setDeviceOrientation(%d)", portrait); }
/* Only a test's own call puts an ad on screen. */
static int s_active;
void _AdFramework_test_setActive(int active) { s_active = active; }
int _AdFramework_isActive(void) { SAY("_AdFramework_isActive() -> %d", s_active); return s_active; }
void _AdFramework_paymentMade(int value) { SAY("_AdFramework_paymentMade(%d)", value); }
void _AdFramework_iap_ad_playBillingResolution(int code) { SAY("_AdFramework_iap_ad_playBillingResolution(%d)", code); }
void _AdFramework_iap_ad_otherResolution(int resolution) { SAY("_AdFramework_iap_ad_otherResolution(%d)", resolution); }

void _AdFramework_setInterstitialBlockTime(int seconds) { s_blockTime = seconds; SAY("_AdFramework_setInterstitialBlockTime(%d)", seconds); }
int _AdFramework_getInterstitialBlockTime(void) { SAY("_AdFramework_getInterstitialBlockTime() -> %d", s_blockTime); return s_blockTime; }
int _AdFramework_getInterstitialSkipCount(const char *location) { SAY("_AdFramework_getInterstitialSkipCount(%s) -> 0", location); return 0; }

void _AdFramework_resetInterstitialShownCounter(const char *location, int useRemoteOffset)
{ SAY("_AdFramework_resetInterstitialShownCounter(%s, %d)", location, useRemoteOffset); }
