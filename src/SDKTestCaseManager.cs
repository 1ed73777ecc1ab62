/*
 * Simulates SDK responses by passing fixed payloads straight to the message handlers on
 * GameSDKManager.s_instance. This covers login, friend scores and profiles, leaderboard loads and
 * updates, and rewarded video results. Each static method builds one string, either a plain flag
 * or a JSON body, and hands it to the matching OnMessage handler; nothing is stored between calls.
 * The JSON shows the shapes those handlers receive: profiles with id, name and a nested picture
 * URL, score lists under a data array, and leaderboard entries with headUri, score, user and rank.
 */
using UnityEngine;

public class SDKTestCaseManager{


    // -------------------------------facebook test-----------------------------
    public static void TestFBLoginSuccess()
    {
        // Login results are a plain string flag: "true" here and "fail" in the failure test.
        GameSDKManager.s_instance.OnMessageFacebookLogin("true");
    }

    public static void TestFBLoginFailed()
    {
        GameSDKManager.s_instance.OnMessageFacebookLogin("fail");
    }

    public static void TestFBGetSelfInfoSuccess()
    {
        // Self profile with id, name and picture.data.url, the same shape used for the ranked
        // users below.
        string user_info_json = "{\"id\": \"100000000000001\"," +
                               "\"name\": \"Alex Stone\"," +
                               "\"picture\": {\"data\": {\"url\": \"https://avatars.example/fb/avatar1.jpg\"}}}";
        // Goes to the self-info handler, not the user-info handler used by the ranked-profile
        // test.
        GameSDKManager.s_instance.OnMessageFBGetSelfInfo(user_info_json);
    }

    public static void TestFBGetSelfScoreSuccess()
    {
        // Score reply: a data array of score plus user name and id. The self-score and ranking
        // tests share this handler.
        string user_score_json = "{\"data\": [{\"score\": 100,\"user\": {\"name\": \"Alex Stone\",\"id\": \"100000000000001\"}}]}";

        GameSDKManager.s_instance.OnMessageFacebookGetScore(user_score_json);
    }

    public static void TestFBUpSocreSuccess()
    {
        GameSDKManager.s_instance.OnMessageFacebookUpload("true");
    }

    public static void TestFBGetRankScoreSuccess()
    {
        // Seven entries ordered by descending score.
        string user_rank_score_json = "{\"data\": [{\"score\": 100,\"user\": {\"name\": \"Alex Stone\",\"id\": \"100000000000001\"}}," +
                                                  " {\"score\": 95,\"user\": {\"name\": \"Bella Reed\",\"id\": \"100000000000002\"}}," +
                                                  " {\"score\": 92,\"user\": {\"name\": \"Carl Moss\",\"id\": \"100000000000003\"}}," +
                                                  " {\"score\": 85,\"user\": {\"name\": \"Dana Frost\",\"id\": \"100000000000004\"}}," +
                                                  " {\"score\": 83,\"user\": {\"name\": \"Eric Vale\",\"id\": \"100000000000005\"}}," +
                                                  " {\"score\": 81,\"user\": {\"name\": \"Fiona Lake\",\"id\": \"100000000000006\"}}," +
                                                  " {\"score\": 80,\"user\": {\"name\": \"Gary Holt\",\"id\": \"100000000000007\"}}]}";
        GameSDKManager.s_instance.OnMessageFacebookGetScore(user_rank_score_json);

    }

    public static void TestFBGetNoneRankScoreSuccess()
    {
        // An empty data array for the case with no scores.
        string user_rank_score_json ="{\"data\": []}";
        GameSDKManager.s_instance.OnMessageFacebookGetScore(user_rank_score_json);
    }

    public static void TestFBGetRankUsrInfoSuccess(int index)
    {
        string user_rank_info_json=string.Empty;
        // index picks among payloads that differ only in id; 6 and any other value, including
        // negatives, fall to the last branch.
        if (index == 0)
        {
            user_rank_info_json = "{\"id\": \"100000000000001\"," +
                              "\"name\": \"Alex Stone\"," +
                              "\"picture\": {\"data\": {\"url\": \"https://avatars.example/fb/avatar1.jpg\"}}}";
        }
        else if (index == 1)
        {
            user_rank_info_json = "{\"id\": \"100000000000002\"," +
                              "\"name\": \"Alex Stone\"," +
                              "\"picture\": {\"data\": {\"url\": \"https://avatars.example/fb/avatar1.jpg\"}}}";
        }
        else if (index == 2)
        {
            user_rank_info_json = "{\"id\": \"100000000000003\"," +
                              "\"name\": \"Alex Stone\"," +
                              "\"picture\": {\"data\": {\"url\": \"https://avatars.example/fb/avatar1.jpg\"}}}";
        }
        else if (index == 3)
        {
            user_rank_info_json = "{\"id\": \"100000000000004\"," +
                              "\"name\": \"Alex Stone\"," +
                              "\"picture\": {\"data\": {\"url\": \"https://avatars.example/fb/avatar1.jpg\"}}}";
        }
        else if(index==4)
        {
            user_rank_info_json = "{\"id\": \"100000000000005\"," +
                              "\"name\": \"Alex Stone\"," +
                              "\"picture\": {\"data\": {\"url\": \"https://avatars.example/fb/avatar1.jpg\"}}}";
        }
        else if (index == 5)
        {
            user_rank_info_json = "{\"id\": \"100000000000006\"," +
                              "\"name\": \"Alex Stone\"," +
                              "\"picture\": {\"data\": {\"url\": \"https://avatars.example/fb/avatar1.jpg\"}}}";
        }
        else
        {
            user_rank_info_json = "{\"id\": \"100000000000007\"," +
                              "\"name\": \"Alex Stone\"," +
                              "\"picture\": {\"data\": {\"url\": \"https://avatars.example/fb/avatar1.jpg\"}}}";
        }

        GameSDKManager.s_instance.OnMessageFacebookGetUserInfo(user_rank_info_json);

    }


    //------------------ google test-------------
    public static void TestGGPLoginSuccess()
    {
        // Google login uses the same "true" and "fail" flags as the Facebook tests.
        GameSDKManager.s_instance.OnMessageGoogleLogin("true");
    }

    public static void TestGGPLoginFailed()
    {
        GameSDKManager.s_instance.OnMessageGoogleLogin("fail");
    }

    public static void TestLoadGGPSelfLBSuccess()
    {
        // The self leaderboard entry is one object under data with headUri, score, user and rank;
        // the update test differs only in rank.
        string score_lb_json = "{\"data\":{\"headUri\":\"http://avatars.example/gp/avatar1.png\",\"score\":11,\"user\":{\"id\":\"g00000000000000000001\",\"name\":\"TestPlayer10001\"},\"rank\":20}}";

        GameSDKManager.s_instance.OnMessageLoadSelfGGPLB(score_lb_json);
    }

    public static void TestUpdateGGPSelfLBSuccess()
    {
        string score_lb_json = "{\"data\":{\"headUri\":\"http://avatars.example/gp/avatar1.png\",\"score\":11,\"user\":{\"id\":\"g00000000000000000001\",\"name\":\"TestPlayer10001\"},\"rank\":5}}";
        GameSDKManager.s_instance.OnMessageUpdateSelfGGPLB(score_lb_json);
    }


    public static void TestSumbitScoreGGPSuccessSuccess()
    {
        GameSDKManager.s_instance.OnMessageGoogleLogin("true");
    }

    public static void TestLoadGGPLBSuccess()
    {
        // Six entries under a data array, ranked 1 to 6 with falling scores.
        string rank_lb_json = "{\"data\":[{\"headUri\":\"http://avatars.example/gp/avatar1.png\",\"score\":100,\"user\":{\"id\":\"g00000000000000000001\",\"name\":\"Henry Marsh\"},\"rank\":1}," +
                                "{\"headUri\":\"http://avatars.example/gp/avatar1.png\",\"score\":95,\"user\":{\"id\":\"g00000000000000000002\",\"name\":\"TestPlayer10001\"},\"rank\":2}," +
                                "{\"headUri\":\"http://avatars.example/gp/avatar1.png\",\"score\":93,\"user\":{\"id\":\"g00000000000000000001\",\"name\":\"Ivy Brooks\"},\"rank\":3}," +
                                " {\"headUri\":\"http://avatars.example/gp/avatar1.png\",\"score\":80,\"user\":{\"id\":\"g00000000000000000001\",\"name\":\"Jack Pond\"},\"rank\":4}," +
                                " {\"headUri\":\"http://avatars.example/gp/avatar1.png\",\"score\":70,\"user\":{\"id\":\"g00000000000000000001\",\"name\":\"Kate Hill\"},\"rank\":5}," +
                                " {\"headUri\":\"http://avatars.example/gp/avatar1.png\",\"score\":66,\"user\":{\"id\":\"g00000000000000000001\",\"name\":\"Leo Ford\"},\"rank\":6}]}";
        GameSDKManager.s_instance.OnMessageLoadGGPLB(rank_lb_json);
    }

    public static void TestLoadGGPLBNoneSuccess()
    {
        // The no-result case sends the literal "none" instead of JSON.
        string rank_lb_json = "none";
        GameSDKManager.s_instance.OnMessageLoadGGPLB(rank_lb_json);
    }

    public static void TestLoadGGPOneSuccess()
    {
        // Single-player lookup: a data array holding one entry.
        string rank_lb_json = "{ \"data\":[{\"headUri\":\"http://avatars.example/gp/avatar2.png\",\"score\":77,\"user\":{\"id\":\"g00000000000000000001\",\"name\":\"TestPlay\"},\"rank\":1}]}";
        GameSDKManager.s_instance.OnMessageLoadGGPOnePlayer(rank_lb_json);
    }

    public static void TestLoadGGPOneNoneSuccess()
    {
        // Sends an empty string to the one-player handler.
        string rank_lb_json =string.Empty;
        GameSDKManager.s_instance.OnMessageLoadGGPOnePlayer(rank_lb_json);
    }

    //-------------adv------------
    public static void TestViewAdvSuccess()
    {
        // The reward flag is "1" in the success test and "0" in the failure test.
        GameSDKManager.s_instance.OnMessageVideoReward("1");
    }

    public static void TestViewAdvFailed()
    {
        GameSDKManager.s_instance.OnMessageVideoReward("0");
    }

    public static void TestQueryContrySuccess()
    {

    }
}
