// Stand-in for the app's API server: the paths of Channel Speak (the question-and-answer forum):
// the feed, votes, answers, asking a public or private question, profiles and follows. Request
// and reply names are those of the app's viewModel classes (ChannelSpeakViewModel.cs,
// AnswerVotingSend.cs, AskQuestionData.cs, StateModel.cs, CityModel.cs, GetAllPartnerObject.cs,
// EmployeeSend.cs, ForwardQuestion.cs, ChannelSpeakUserProfile*.cs, ChannelSpeakFeedDetails.cs,
// CSPPendingForApprovalObject.cs, ChannelSpeakRejectQuestionObject.cs,
// ChannelSpeakGetFollowerFolloweringList.cs).
// Questions: Is_Approved 0 pending (new questions wait for moderation), 1 published, 2 rejected.
// A private question (Q_Type 2) is seen by its asker, the employees in Selected_Emp (user ids) and
// the partners in Selected_Partner (partner ids). Follows: a partner is followed as its firm
// (PartnerID, user type 2), an employee as a user (UserID, user type 5).
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    public static class ChannelSpeakApi
    {
        static Store S => StubServer.Store;

        public static void Map(WebApplication app)
        {
            const string P = "/API/ChannelSpeak/";
            app.MapPost(P + "VIEWQUESTIONWITHANSWER", async (HttpRequest r) => Feed(await Api.Body<CsFeedRequest>(r)));
            app.MapPost(P + "VIEWQUESTIONWITHANSWERDetailQuestionWise", async (HttpRequest r) => QuestionWithAnswers(await Api.Body<CsFeedRequest>(r)));
            app.MapPost(P + "ChannelSpeakUpvoteDownvoteInsert", async (HttpRequest r) => Vote(await Api.Body<CsVoteRequest>(r)));
            app.MapPost(P + "ChannelSpeakAnswareInsert", async (HttpRequest r) => AddAnswer(await Api.Body<CsAnswerRequest>(r)));
            app.MapGet(P + "CSPDepartmentAreaRegionPartnerCategoryProductBind", () => Lookups());
            app.MapPost(P + "CSPStateBind", async (HttpRequest r) => States(await Api.Body<CsStateRequest>(r)));
            app.MapPost(P + "CSPCityBind", async (HttpRequest r) => Cities(await Api.Body<CsStateRequest>(r)));
            app.MapPost(P + "CSPPartnerBind", async (HttpRequest r) => PartnerList(await Api.Body<CsPartnerFilter>(r)));
            app.MapPost(P + "CSPEmployeeBindNew", async (HttpRequest r) => EmployeeList(await Api.Body<CsEmployeeRequest>(r)));
            app.MapPost(P + "CSPAskQuestionInsert", async (HttpRequest r) => Ask(await Api.Body<CsAskRequest>(r)));
            app.MapPost(P + "CSPPartnerEmployeeProfilePhotoFollowFeedBind", async (HttpRequest r) => MyProfile(await Api.Body<CsProfileRequest>(r)));
            app.MapPost(P + "ChannelSpeakPublishedQuestionDetails", async (HttpRequest r) => Published(await Api.Body<CsProfileRequest>(r)));
            app.MapPost(P + "ChannelSpeakRejectedQuestionDetails", async (HttpRequest r) => MyQuestions(await Api.Body<CsProfileRequest>(r), 2));
            app.MapPost(P + "ChannelSpeakFollowersFollowingDetails", async (HttpRequest r) => FollowList(await Api.Body<CsFollowListRequest>(r)));
            app.MapPost(P + "CSPEmployeePartnerFollow", async (HttpRequest r) => OtherProfile(await Api.Body<CsProfileRequest>(r)));
            app.MapPost(P + "ChannelSpeakFollowToFollowByInsert", async (HttpRequest r) => Follow(await Api.Body<CsFollowRequest>(r)));
        }

        const string NotAllowed = "Permission not Allowed.";

        // ---- who sees what ----

        /// <summary>A private question is seen by its asker, its chosen employees and the users of its chosen partners.</summary>
        static bool MaySee(User viewer, Question q)
        {
            if (q.Q_Type != 2) return true;
            if (viewer == null) return false;
            var u = S.Principal(viewer);
            if (q.UserID == viewer.UserID || q.UserID == u.UserID) return true;
            return u.UserTypeID == 5
                ? Store.Codes(q.Selected_Emp).Contains(u.UserID)
                : u.PartnerID != 0 && Store.Codes(q.Selected_Partner).Contains(u.PartnerID);
        }

        static Answer Latest(Question q) => q.Answers.OrderByDescending(a => a.Created_Date).ThenByDescending(a => a.A_Id).FirstOrDefault();

        static int Votes(Question q, string type) => S.QuestionVotes.Count(v => v.Q_Id == q.Q_Id && v.TYPE == type);

        static string Kind(User u) => u == null ? "" : u.UserTypeID == 5 ? "Employee" : "Partner";

        /// <summary>What the forum shows under a name: the partner's firm, else the employee's designation.</summary>
        static string Desc(User u)
        {
            if (u == null) return "";
            var firm = u.UserTypeID == 5 ? null : S.PartnerById(S.Principal(u).PartnerID);
            return firm?.PartnerName ?? u.Designation ?? "";
        }

        static string Date(DateTime d) => d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        static int Recipients(Question q) => q.Q_Type == 2 ? Store.Codes(q.Selected_Emp).Count + Store.Codes(q.Selected_Partner).Count : 0;

        static object QuestionRow(Question q)
        {
            var asker = S.UserById(q.UserID);
            var a = Latest(q);
            var by = a == null ? null : S.UserById(a.UserID);
            return new
            {
                Userid = q.UserID,
                UserName = asker?.UserName ?? "",
                USERDESC = Desc(asker),
                q.Q_Id,
                Q_Code = q.Q_Code ?? "",
                DEPARTMENT_ID = q.Department_id,
                MODULE_ID = q.Module_Id,
                Q_Text = q.Q_Text ?? "",
                TOTALSHAREDWITH = Recipients(q).ToString(CultureInfo.InvariantCulture),
                Upvote_Count = Votes(q, "U"),
                Downvote_Count = Votes(q, "D"),
                q.Created_Date,
                POrganisationName = Desc(asker),
                q.Q_Type,
                Q_COUNT = q.Answers.Count,
                // An unanswered question carries an empty answer: the feed drops every row on a null one.
                Answer = AnswerRow(q, a, by, 1),
            };
        }

        static CsAnswerRow AnswerRow(Question q, Answer a, User by, int sr) => new CsAnswerRow
        {
            SR = sr,
            Q_Id = q.Q_Id,
            Upvote_Count = Votes(q, "U"),
            Downvote_Count = Votes(q, "D"),
            A_Id = a?.A_Id ?? 0,
            Answer_Detail = a?.Answer_Detail ?? "",
            Created_Date = a == null ? "" : Date(a.Created_Date),
            User_Id = a?.UserID ?? 0,
            USERNAME = by?.UserName ?? "",
            USERTYPE = Kind(by),
        };

        // ---- feed, answers, votes ----

        static IResult Feed(CsFeedRequest r)
        {
            if (r == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var viewer = S.UserById(r.User_Id);
                if (viewer == null) return Api.Fail("User not found.");
                var list = S.Questions.Where(q => q.Is_Approved == 1 && MaySee(viewer, q))
                    .Where(q => r.DEPARTMENT_ID == 0 || q.Department_id == r.DEPARTMENT_ID)
                    .Where(q => r.MODULE_ID == 0 || q.Module_Id == r.MODULE_ID)
                    .Where(q => string.IsNullOrWhiteSpace(r.Q_Text) || (q.Q_Text ?? "").Contains(r.Q_Text.Trim(), StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(q => q.Created_Date).Select(QuestionRow).ToList();
                return Api.Json(new { Status = "success", Message = list.Count == 0 ? "No questions yet." : "", QuestionDetailsBind = list, AnswareBind = new object[0] });
            }
        }

        static IResult QuestionWithAnswers(CsFeedRequest r)
        {
            if (r == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var viewer = S.UserById(r.User_Id);
                var q = S.Questions.FirstOrDefault(x => x.Q_Id == r.Q_ID);
                if (viewer == null || q == null || q.Is_Approved != 1 || !MaySee(viewer, q)) return Api.Fail("Question not found.");
                int sr = 0;
                var answers = q.Answers.OrderByDescending(a => a.Created_Date).ThenByDescending(a => a.A_Id).Select(a =>
                {
                    var row = AnswerRow(q, a, S.UserById(a.UserID), ++sr);
                    return new
                    {
                        row.SR, row.Q_Id,
                        Upvote_Count = row.Upvote_Count.ToString(CultureInfo.InvariantCulture),
                        Downvote_Count = row.Downvote_Count.ToString(CultureInfo.InvariantCulture),
                        row.A_Id, row.Answer_Detail, row.Created_Date,
                        User_Id = row.User_Id.ToString(CultureInfo.InvariantCulture),
                        row.USERNAME, row.USERTYPE,
                    };
                }).ToList();
                return Api.Json(new { Status = "success", Message = "", QuestionBind = QuestionRow(q), AnswareBind = answers });
            }
        }

        static IResult Vote(CsVoteRequest r)
        {
            if (r == null) return Api.BadRequest();
            var type = (r.TYPE ?? "").Trim().ToUpperInvariant();
            if (type != "U" && type != "D") return Api.Fail("Invalid vote.");
            lock (S.Sync)
            {
                var u = S.UserById(r.UserID);
                if (u == null) return Api.Fail("User not found.");
                if (u.UserTypeID == 3) return Api.Fail(NotAllowed);
                var q = S.Questions.FirstOrDefault(x => x.Q_Id == r.Q_Id);
                if (q == null || q.Is_Approved != 1 || !MaySee(u, q)) return Api.Fail("Question not found.");
                var mine = S.QuestionVotes.FirstOrDefault(v => v.Q_Id == q.Q_Id && v.UserID == u.UserID);
                if (mine != null && mine.TYPE == type)
                    return Api.Fail(type == "U" ? "You have already liked this post." : "You have already disliked this post.");
                // One vote per user and question: a second, other vote replaces the first.
                if (mine == null) S.QuestionVotes.Add(mine = new QuestionVote { Q_Id = q.Q_Id, UserID = u.UserID });
                mine.TYPE = type;
                mine.Date = DateTime.Now;
                q.Upvote_Count = Votes(q, "U");
                q.Downvote_Count = Votes(q, "D");
                return Api.Json(new { Status = "success", Message = type == "U" ? "Liked." : "Disliked.", Result = type == "U" ? q.Upvote_Count : q.Downvote_Count });
            }
        }

        static IResult AddAnswer(CsAnswerRequest r)
        {
            if (r == null) return Api.BadRequest();
            var text = (r.Answer_Detail ?? "").Trim();
            if (text.Length == 0) return Api.Fail("Please enter your answer.");
            lock (S.Sync)
            {
                var u = S.UserById(r.UserID);
                if (u == null) return Api.Fail("User not found.");
                if (u.UserTypeID == 3) return Api.Fail(NotAllowed);
                var q = S.Questions.FirstOrDefault(x => x.Q_Id == r.Q_Id);
                if (q == null || q.Is_Approved != 1 || !MaySee(u, q)) return Api.Fail("Question not found.");
                var a = new Answer
                {
                    A_Id = Store.NextId(S.Questions.SelectMany(x => x.Answers), x => x.A_Id),
                    UserID = u.UserID,
                    Answer_Detail = text,
                    Created_Date = DateTime.Now,
                };
                q.Answers.Add(a);
                return Api.Json(new { Status = "success", Message = "Your answer has been posted.", Result = a.A_Id });
            }
        }

        // ---- asking ----

        static IResult Lookups()
        {
            lock (S.Sync)
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    DeoartmentData = S.CSDepartments.Select(d => new
                    {
                        d.DepartmentID, d.DepartmentName, DepartmentDescription = d.DepartmentName, Status = true, isDeleted = false,
                        ActionBy = 0, CreationDate = (DateTime?)null, ModifiedDate = (DateTime?)null,
                    }).ToList(),
                    AreaData = S.CSAreas.Select(a => new
                    {
                        a.Mid, a.ModuleName, ModuleDescription = a.ModuleName, ActionBy = 0, Status = true,
                        CreationDate = (DateTime?)null, ModifiedDate = (DateTime?)null, Is_Deleted = false,
                    }).ToList(),
                    RegionData = S.CSRegions.Select(x => new { x.RegionID, x.RegionName }).ToList(),
                    ProductCategoryData = S.CSProducts.Select(x => new { x.ProductID, x.ProductName }).ToList(),
                    // The app reads a partner category's id under the name PartnerID.
                    ProductData = S.CSPartnerCategories.Select(x => new { PartnerID = x.CategoryID, x.PCategory }).ToList(),
                });
        }

        static IResult States(CsStateRequest r)
        {
            if (r == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var regions = Store.Codes(r.Region);
                var list = S.States.Where(s => regions.Contains(RegionOf(s.StateID))).OrderBy(s => s.Statename)
                    .Select(s => new { s.StateID, s.Statename }).ToList();
                return Api.Json(new { Status = "success", Message = list.Count == 0 ? "No states." : "", AuthToken = (string)null, Result = list });
            }
        }

        static IResult Cities(CsStateRequest r)
        {
            if (r == null) return Api.BadRequest();
            int.TryParse(r.StateID, out var stateId);
            lock (S.Sync)
            {
                var list = S.Cities.Where(c => c.StateID == stateId).OrderBy(c => c.CityName)
                    .Select(c => new { c.CityID, c.CityName }).ToList();
                return Api.Json(new { Status = "success", Message = list.Count == 0 ? "No cities." : "", AuthToken = (string)null, Result = list });
            }
        }

        static int RegionOf(int stateId) => S.CSRegions.FirstOrDefault(x => x.StateIDs.Contains(stateId))?.RegionID ?? 0;

        static CsPartnerCategory CategoryOf(Partner p) => S.CSPartnerCategories.FirstOrDefault(c => c.PartnerIDs.Contains(p.PartnerID));

        /// <summary>The partners matching the filter: location (unless national), partner category and product; unset fields don't filter.</summary>
        static IResult PartnerList(CsPartnerFilter f)
        {
            if (f == null) return Api.BadRequest();
            lock (S.Sync)
            {
                IEnumerable<Partner> list = S.Partners;
                if (f.LocationType != "1")
                {
                    var regions = Store.Codes(f.RegionID);
                    if (regions.Count > 0) list = list.Where(p => regions.Contains(RegionOf(p.StateID)));
                    if (int.TryParse(f.StateID, out var stateId) && stateId != 0) list = list.Where(p => p.StateID == stateId);
                    if (int.TryParse(f.CityID, out var cityId) && cityId != 0)
                    {
                        var city = S.Cities.FirstOrDefault(c => c.CityID == cityId);
                        list = list.Where(p => city != null && p.StateID == city.StateID && string.Equals(p.City, city.CityName, StringComparison.OrdinalIgnoreCase));
                    }
                }
                if (f.PartnerCategoryType != 0) list = list.Where(p => CategoryOf(p)?.CategoryID == f.PartnerCategoryType);
                if (int.TryParse(f.Product, out var productId) && productId != 0)
                    list = list.Where(p => S.CSProducts.Any(x => x.ProductID == productId && x.PartnerIDs.Contains(p.PartnerID)));
                if (!string.IsNullOrWhiteSpace(f.UserName))
                    list = list.Where(p => (p.PartnerName ?? "").Contains(f.UserName.Trim(), StringComparison.OrdinalIgnoreCase));
                var rows = list.OrderBy(p => p.PartnerName).Select(p => new
                {
                    p.PartnerID,
                    OrgName = p.PartnerName ?? "",
                    UserID = (S.Users.FirstOrDefault(u => u.PartnerID == p.PartnerID && u.UserTypeID == 2)?.UserID ?? 0).ToString(CultureInfo.InvariantCulture),
                }).ToList();
                return Api.Json(new { Status = "success", Message = rows.Count == 0 ? "No partner matches the filter." : "", AuthToken = (string)null, Result = rows });
            }
        }

        static IResult EmployeeList(CsEmployeeRequest r)
        {
            if (r == null) return Api.BadRequest();
            var name = (r.UserName ?? "").Trim();
            lock (S.Sync)
            {
                var rows = S.Users.Where(u => u.UserTypeID == 5 && u.IsActive && (name.Length == 0 || (u.UserName ?? "").Contains(name, StringComparison.OrdinalIgnoreCase)))
                    .OrderBy(u => u.UserName)
                    // The page keeps the text before the first '-' as the employee's id.
                    .Select(u => new { PartnerID = 0, OrgName = u.UserName ?? "", UserID = u.UserID.ToString(CultureInfo.InvariantCulture) + "-" + (u.UserName ?? "") })
                    .ToList();
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = rows });
            }
        }

        static IResult Ask(CsAskRequest r)
        {
            if (r == null) return Api.BadRequest();
            var text = (r.Q_Text ?? "").Trim();
            lock (S.Sync)
            {
                var u = S.UserById(r.User_id);
                if (u == null || u.UserTypeID != r.UserType_Id) return Api.Fail("User not found.");
                if (u.UserTypeID == 3) return Api.Fail(NotAllowed);
                if (!S.CSDepartments.Any(d => d.DepartmentID == r.Department_id)) return Api.Fail("Please Select Department");
                if (!S.CSAreas.Any(a => a.Mid == r.Module_Id)) return Api.Fail("Please Select Area");
                if (text.Length == 0) return Api.Fail("Please Enter Question");
                if (r.Q_Type != 1 && r.Q_Type != 2) return Api.Fail("Invalid question type.");
                string emps = "", partners = "";
                if (r.Q_Type == 2)
                {
                    var empIds = Store.Codes(r.Selected_Emp);
                    empIds.Remove(0);   // "0": no employee
                    var partnerIds = Store.Codes(r.Selected_Partner);
                    partnerIds.Remove(0);
                    if (empIds.Any(id => S.UserById(id)?.UserTypeID != 5)) return Api.Fail("Unknown employee selected.");
                    if (partnerIds.Any(id => S.PartnerById(id) == null)) return Api.Fail("Unknown partner selected.");
                    if (empIds.Count + partnerIds.Count == 0) return Api.Fail("Please select a partner or an employee to share the question with.");
                    emps = string.Join(",", empIds.OrderBy(x => x));
                    partners = string.Join(",", partnerIds.OrderBy(x => x));
                }
                var q = new Question
                {
                    Q_Id = Store.NextId(S.Questions, x => x.Q_Id),
                    UserID = u.UserID,
                    Q_Text = text,
                    Q_Type = r.Q_Type,
                    Department_id = r.Department_id,
                    Module_Id = r.Module_Id,
                    Selected_Emp = emps,
                    Selected_Partner = partners,
                    Is_Approved = 0,
                    // Head office moderates new questions.
                    AssignTo = S.Users.FirstOrDefault(x => x.UserTypeID == 5 && x.RoleID == 22)?.UserID ?? 0,
                    Created_Date = DateTime.Now,
                };
                // "Q...": the thank-you page reads codes starting "2", "L" or "F" as other things.
                q.Q_Code = "Q" + (1000 + q.Q_Id).ToString(CultureInfo.InvariantCulture);
                S.Questions.Add(q);
                return Api.Json(new
                {
                    Status = "success",
                    Message = "Your question has been submitted for approval.",
                    AuthToken = (string)null,
                    Result = new { Q_id = q.Q_Id.ToString(CultureInfo.InvariantCulture), q.Q_Code },
                });
            }
        }

        // ---- profiles and follows ----

        /// <summary>The follows pointing at a user: at the employee, or at the partner firm of a partner's user.</summary>
        static IEnumerable<Follow> FollowersOf(User u)
        {
            if (u.UserTypeID == 5) return S.Follows.Where(f => f.Followed_To_Usertype_Id == 5 && f.Followed_To_Id == u.UserID);
            var pid = S.Principal(u).PartnerID;
            return S.Follows.Where(f => f.Followed_To_Usertype_Id == 2 && f.Followed_To_Id == pid);
        }

        static IEnumerable<Follow> FollowingOf(User u) => S.Follows.Where(f => f.Followed_By_Id == u.UserID);

        static object Details(User u)
        {
            var firm = u.UserTypeID == 5 ? null : S.PartnerById(S.Principal(u).PartnerID);
            var state = firm == null ? null : S.States.FirstOrDefault(s => s.StateID == firm.StateID);
            return new
            {
                OrgName = firm?.PartnerName ?? u.UserName ?? "",
                UserName = u.UserName ?? "",
                Phone = u.Phone ?? "",
                PartnerCategory = firm == null ? "" : CategoryOf(firm)?.PCategory ?? "",
                Address = firm == null ? u.City ?? "" : string.Join(", ", new[] { firm.City, state?.Statename }.Where(x => !string.IsNullOrEmpty(x))),
                UserDescription = u.Designation ?? "",
            };
        }

        static IResult MyProfile(CsProfileRequest r)
        {
            if (r == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(r.UserID);
                if (u == null) return Api.Fail("User not found.");
                var mine = S.Questions.Where(q => q.UserID == u.UserID).ToList();
                int followers = FollowersOf(u).Count(), following = FollowingOf(u).Count();
                var partnerRows = S.Users.Where(x => x.UserTypeID == 2 && x.IsActive && x.UserID != u.UserID && S.PartnerById(x.PartnerID) != null)
                    .Select(x => new { Type = 1, x.UserID, x.UserTypeID, x.PartnerID, OrgName = S.PartnerById(x.PartnerID).PartnerName ?? "", EmailID = x.EmailID ?? "", Phone = x.Phone ?? "" });
                var employeeRows = S.Users.Where(x => x.UserTypeID == 5 && x.IsActive && x.UserID != u.UserID)
                    .Select(x => new { Type = 2, x.UserID, x.UserTypeID, PartnerID = 0, OrgName = x.UserName ?? "", EmailID = x.EmailID ?? "", Phone = x.Phone ?? "" });
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    PhotoBind = u.Photo ?? "",
                    ProfileDetails = Details(u),
                    FollowingDetails = new { Followed_To = followers, Followed_By = following },
                    FeedDetails = new
                    {
                        lnkQuestions = mine.Count(q => q.Is_Approved == 1),
                        lnkrejquestion = mine.Count(q => q.Is_Approved == 2),
                        lnkApp_pending = mine.Count(q => q.Is_Approved == 0),
                        lnkAnwsers = S.Questions.Sum(q => q.Answers.Count(a => a.UserID == u.UserID)),
                        lnkFollowers = followers,
                        FollowersList = followers,
                        lnkFollowing = following,
                        FolloweringList = following,
                    },
                    UserList = partnerRows.OrderBy(x => x.OrgName).Concat(employeeRows.OrderBy(x => x.OrgName)).ToList(),
                });
            }
        }

        /// <summary>The user's own questions in one moderation state (1 published, 2 rejected).</summary>
        /// <summary>The published list ("Q"), or the questions still awaiting moderation ("PFA").</summary>
        static IResult Published(CsProfileRequest r) => MyQuestions(r, r?.COMMAND_TYPE == "PFA" ? 0 : 1);

        static IResult MyQuestions(CsProfileRequest r, int state)
        {
            if (r == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(r.UserID);
                if (u == null) return Api.Fail("User not found.");
                var rows = S.Questions.Where(q => q.UserID == u.UserID && q.Is_Approved == state).OrderByDescending(q => q.Created_Date).Select(q => new
                {
                    USERID = q.UserID,
                    q.Q_Id,
                    q.Q_Code,
                    DEPARTMENT_ID = q.Department_id,
                    MODULE_ID = q.Module_Id,
                    Q_Text = q.Q_Text ?? "",
                    TOTALSHAREDWITH = Recipients(q).ToString(CultureInfo.InvariantCulture),
                    Selected_Emp = q.Selected_Emp ?? "",
                    Selected_Partner = q.Selected_Partner ?? "",
                    Total_Selected_Partner = Store.Codes(q.Selected_Partner).Count,
                    Total_Selected_Emp = Store.Codes(q.Selected_Emp).Count,
                    Upvote_Count = Votes(q, "U"),
                    Downvote_Count = Votes(q, "D"),
                    q.Created_Date,
                    Q_COUNT = q.Answers.Count,
                    Answer_Detail = Latest(q)?.Answer_Detail ?? "",
                    q.Q_Type,
                    UserType_Id = u.UserTypeID,
                    q.Is_Approved,
                    REJECTEDRMK = q.Rejection_Remark ?? "",
                    Rejection_Remark = q.Rejection_Remark ?? "",
                    Current_Status = q.Is_Approved,
                    Is_Active = true,
                    Is_Deleted = false,
                }).ToList();
                return Api.Json(new { Status = "success", Message = rows.Count == 0 ? "No record found." : "", AuthToken = (string)null, Result = rows });
            }
        }

        /// <summary>A follow's other end as a user: the follower, or the followed employee / partner firm's user.</summary>
        static User TargetUser(Follow f) => f.Followed_To_Usertype_Id == 5
            ? S.UserById(f.Followed_To_Id)
            : S.Users.FirstOrDefault(x => x.UserTypeID == 2 && x.PartnerID == f.Followed_To_Id);

        static IResult FollowList(CsFollowListRequest r)
        {
            if (r == null) return Api.BadRequest();
            bool followers = string.Equals(r.TYPE, "Followers", StringComparison.OrdinalIgnoreCase);
            if (!followers && !string.Equals(r.TYPE, "Following", StringComparison.OrdinalIgnoreCase)) return Api.Fail("Invalid list type.");
            lock (S.Sync)
            {
                var u = S.UserById(r.USERID);
                if (u == null) return Api.Fail("User not found.");
                var users = (followers ? FollowersOf(u).Select(f => S.UserById(f.Followed_By_Id)) : FollowingOf(u).Select(TargetUser))
                    .Where(x => x != null).ToList();
                var name = (r.UserName ?? "").Trim();
                int sr = 0;
                var rows = users.Where(x => name.Length == 0 || (x.UserName ?? "").Contains(name, StringComparison.OrdinalIgnoreCase))
                    .Skip(Math.Max(0, r.PageIndex) * Math.Max(1, r.PageSize)).Take(Math.Max(1, r.PageSize))
                    .Select(x =>
                    {
                        var firm = x.UserTypeID == 5 ? null : S.PartnerById(S.Principal(x).PartnerID);
                        return new
                        {
                            SR_NO = ++sr,
                            x.UserID,
                            UserTYPE = Kind(x),
                            UserDescription = x.Designation ?? "",
                            PartnerID = firm?.PartnerID ?? 0,
                            UserName = firm?.PartnerName ?? x.UserName ?? "",
                            DesignationName = x.Designation ?? "",
                            // Shown under "Category": the partner's category, else the employee's department.
                            DepartmentName = firm != null ? CategoryOf(firm)?.PCategory ?? "" : S.CSDepartments.FirstOrDefault(d => d.DepartmentID == x.DepartmentID)?.DepartmentName ?? "",
                            EmailID = x.EmailID ?? "",
                            Phone = x.Phone ?? "",
                            Address = x.City ?? "",
                            PROFILE_IMAGE = x.Photo ?? "",
                        };
                    }).ToList();
                return Api.Json(new { Status = "success", Message = rows.Count == 0 ? "No record found." : "", AuthToken = (string)null, Result = rows });
            }
        }

        static IResult OtherProfile(CsProfileRequest r)
        {
            if (r == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = r.UserTypeID == 2 && r.PARTNERID != 0
                    ? S.Users.FirstOrDefault(x => x.UserTypeID == 2 && x.PartnerID == r.PARTNERID)
                    : S.UserById(r.UserID);
                if (u == null) return Api.Fail("User not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    PhotoBind = u.Photo ?? "",
                    ProfileDetails = Details(u),
                    FollowingDetails = new { Followed_To = FollowersOf(u).Count(), Followed_By = FollowingOf(u).Count() },
                });
            }
        }

        static IResult Follow(CsFollowRequest r)
        {
            if (r == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var by = S.UserById(r.Followed_By_Id);
                if (by == null) return Api.Fail("User not found.");
                if (by.UserTypeID == 3) return Api.Fail(NotAllowed);
                string name;
                if (r.Followed_To_Usertype_Id == 2)
                {
                    var firm = S.PartnerById(r.Followed_To_Id);
                    if (firm == null) return Api.Fail("Partner not found.");
                    if (by.UserTypeID != 5 && by.PartnerID == firm.PartnerID) return Api.Fail("You cannot follow yourself.");
                    name = firm.PartnerName;
                }
                else if (r.Followed_To_Usertype_Id == 5)
                {
                    var to = S.UserById(r.Followed_To_Id);
                    if (to == null || to.UserTypeID != 5) return Api.Fail("Employee not found.");
                    if (to.UserID == by.UserID) return Api.Fail("You cannot follow yourself.");
                    name = to.UserName;
                }
                else return Api.Fail("Invalid user type.");
                if (S.Follows.Any(f => f.Followed_By_Id == by.UserID && f.Followed_To_Id == r.Followed_To_Id && f.Followed_To_Usertype_Id == r.Followed_To_Usertype_Id))
                    return Api.Fail("You are already following " + name + ".");
                S.Follows.Add(new Follow
                {
                    Followed_By_Id = by.UserID,
                    Followed_By_Usertype = by.UserTypeID,
                    Followed_To_Id = r.Followed_To_Id,
                    Followed_To_Usertype_Id = r.Followed_To_Usertype_Id,
                    Date = DateTime.Now,
                });
                return Api.Ok("You are now following " + name + ".");
            }
        }
    }

    // ---- request bodies, as the app's classes serialise them ----

    /// <summary>The app's ChannelSpeakSend.</summary>
    internal class CsFeedRequest
    {
        public int User_Id { get; set; }
        public int DEPARTMENT_ID { get; set; }
        public int MODULE_ID { get; set; }
        public string Q_Text { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string OrderType { get; set; }
        public int Q_ID { get; set; }
    }

    /// <summary>The app's AnswerVotingSend.</summary>
    internal class CsVoteRequest { public int UserID { get; set; } public int UserType_Id { get; set; } public int Q_Id { get; set; } public string TYPE { get; set; } }

    /// <summary>The app's ChannelSpeakAnswerSend.</summary>
    internal class CsAnswerRequest { public int UserID { get; set; } public int UserType_Id { get; set; } public int Q_Id { get; set; } public string Answer_Detail { get; set; } }

    /// <summary>The app's StateSend (regions for states, a state for cities).</summary>
    internal class CsStateRequest { public string Region { get; set; } public string StateID { get; set; } }

    /// <summary>The app's PartnerSendData.</summary>
    internal class CsPartnerFilter
    {
        public string Product { get; set; }
        public int PartnerCategoryType { get; set; }
        public string StateID { get; set; }
        public string CityID { get; set; }
        public string LocationType { get; set; }
        public string RegionID { get; set; }
        public string UserName { get; set; }
        public string UserType { get; set; }
        public string PartnerCategory { get; set; }
    }

    /// <summary>The app's EmployeeSend.</summary>
    internal class CsEmployeeRequest { public string UserName { get; set; } }

    /// <summary>The app's FinalQuestionSend.</summary>
    internal class CsAskRequest
    {
        public string Q_Text { get; set; }
        public int UserType_Id { get; set; }
        public int User_id { get; set; }
        public int Department_id { get; set; }
        public int Module_Id { get; set; }
        public int Q_Type { get; set; }
        public string Selected_Emp { get; set; }
        public string Selected_Partner { get; set; }
        public int Total_Selected_Partner { get; set; }
        public int Total_Selected_Emp { get; set; }
    }

    /// <summary>The app's CSPuserprofilesend, CSPFeedDetails and CSPFollowupsend (the fields read).</summary>
    internal class CsProfileRequest
    {
        public int UserID { get; set; }
        public int UserTypeID { get; set; }
        public int PARTNERID { get; set; }
        public int Employee_ID { get; set; }
        public string COMMAND_TYPE { get; set; }
    }

    /// <summary>The app's CSPFollowerFollowingSendParameter.</summary>
    internal class CsFollowListRequest
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string UserName { get; set; }
        public int USERID { get; set; }
        public string TYPE { get; set; }
    }

    /// <summary>The app's ChannelSpeak_SendParameterFollowDetails.</summary>
    internal class CsFollowRequest
    {
        public int Followed_By_Id { get; set; }
        public int Followed_by_Usertype { get; set; }
        public int Followed_To_Id { get; set; }
        public int Followed_To_Usertype_Id { get; set; }
    }

    /// <summary>The app's Answer (one answer under a feed question).</summary>
    internal class CsAnswerRow
    {
        public int SR { get; set; }
        public int Q_Id { get; set; }
        public int Upvote_Count { get; set; }
        public int Downvote_Count { get; set; }
        public int A_Id { get; set; }
        public string Answer_Detail { get; set; }
        public string Created_Date { get; set; }
        public int User_Id { get; set; }
        public string USERNAME { get; set; }
        public string USERTYPE { get; set; }
    }

    public partial class Store
    {
        public List<CsDepartment> CSDepartments { get; set; } = new();
        public List<CsArea> CSAreas { get; set; } = new();
        public List<CsRegion> CSRegions { get; set; } = new();
        public List<CsPartnerCategory> CSPartnerCategories { get; set; } = new();
        public List<CsProduct> CSProducts { get; set; } = new();
        public List<QuestionVote> QuestionVotes { get; set; } = new();
        public List<Follow> Follows { get; set; } = new();
    }
}

namespace QuadaRo.Server.Data
{
    public partial class Question
    {
        public int Department_id { get; set; }
        /// <summary>The area (module) the question is about.</summary>
        public int Module_Id { get; set; }
        /// <summary>Private questions: the employees (user ids) and partners (partner ids) it is shared with, "101,104".</summary>
        public string Selected_Emp { get; set; } = "";
        public string Selected_Partner { get; set; } = "";
        /// <summary>The moderator's remark on a rejected question.</summary>
        public string Rejection_Remark { get; set; } = "";
    }

    public class CsDepartment { public int DepartmentID { get; set; } public string DepartmentName { get; set; } }

    public class CsArea { public int Mid { get; set; } public string ModuleName { get; set; } }

    /// <summary>A sales region and its states (the store's States).</summary>
    public class CsRegion { public int RegionID { get; set; } public string RegionName { get; set; } public List<int> StateIDs { get; set; } = new(); }

    /// <summary>A partner category (the app's "Product Category" picker) and the partners in it.</summary>
    public class CsPartnerCategory { public int CategoryID { get; set; } public string PCategory { get; set; } public List<int> PartnerIDs { get; set; } = new(); }

    /// <summary>A product (the app's "Product" picker) and the partners dealing in it.</summary>
    public class CsProduct { public int ProductID { get; set; } public string ProductName { get; set; } public List<int> PartnerIDs { get; set; } = new(); }

    /// <summary>One user's vote on a question: "U" like, "D" dislike.</summary>
    public class QuestionVote { public int Q_Id { get; set; } public int UserID { get; set; } public string TYPE { get; set; } public DateTime Date { get; set; } }

    /// <summary>A follow: of an employee (Followed_To_Usertype_Id 5, a UserID) or a partner firm (2, a PartnerID).</summary>
    public class Follow
    {
        public int Followed_By_Id { get; set; }
        public int Followed_By_Usertype { get; set; }
        public int Followed_To_Id { get; set; }
        public int Followed_To_Usertype_Id { get; set; }
        public DateTime Date { get; set; }
    }
}
