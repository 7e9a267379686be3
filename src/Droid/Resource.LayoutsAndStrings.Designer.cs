#pragma warning disable 1591

namespace PrilaTra.Droid
{
	public partial class Resource
	{
		
		public class Layout
		{
			
			// aapt resource value: 0x7f0b0000
			public const int abc_action_bar_title_item = 2131558400;
			
			// aapt resource value: 0x7f0b0001
			public const int abc_action_bar_up_container = 2131558401;
			
			// aapt resource value: 0x7f0b0002
			public const int abc_action_menu_item_layout = 2131558402;
			
			// aapt resource value: 0x7f0b0003
			public const int abc_action_menu_layout = 2131558403;
			
			// aapt resource value: 0x7f0b0004
			public const int abc_action_mode_bar = 2131558404;
			
			// aapt resource value: 0x7f0b0005
			public const int abc_action_mode_close_item_material = 2131558405;
			
			// aapt resource value: 0x7f0b0006
			public const int abc_activity_chooser_view = 2131558406;
			
			// aapt resource value: 0x7f0b0007
			public const int abc_activity_chooser_view_list_item = 2131558407;
			
			// aapt resource value: 0x7f0b0008
			public const int abc_alert_dialog_button_bar_material = 2131558408;
			
			// aapt resource value: 0x7f0b0009
			public const int abc_alert_dialog_material = 2131558409;
			
			// aapt resource value: 0x7f0b000a
			public const int abc_alert_dialog_title_material = 2131558410;
			
			// aapt resource value: 0x7f0b000b
			public const int abc_cascading_menu_item_layout = 2131558411;
			
			// aapt resource value: 0x7f0b000c
			public const int abc_dialog_title_material = 2131558412;
			
			// aapt resource value: 0x7f0b000d
			public const int abc_expanded_menu_layout = 2131558413;
			
			// aapt resource value: 0x7f0b000e
			public const int abc_list_menu_item_checkbox = 2131558414;
			
			// aapt resource value: 0x7f0b000f
			public const int abc_list_menu_item_icon = 2131558415;
			
			// aapt resource value: 0x7f0b0010
			public const int abc_list_menu_item_layout = 2131558416;
			
			// aapt resource value: 0x7f0b0011
			public const int abc_list_menu_item_radio = 2131558417;
			
			// aapt resource value: 0x7f0b0012
			public const int abc_popup_menu_header_item_layout = 2131558418;
			
			// aapt resource value: 0x7f0b0013
			public const int abc_popup_menu_item_layout = 2131558419;
			
			// aapt resource value: 0x7f0b0014
			public const int abc_screen_content_include = 2131558420;
			
			// aapt resource value: 0x7f0b0015
			public const int abc_screen_simple = 2131558421;
			
			// aapt resource value: 0x7f0b0016
			public const int abc_screen_simple_overlay_action_mode = 2131558422;
			
			// aapt resource value: 0x7f0b0017
			public const int abc_screen_toolbar = 2131558423;
			
			// aapt resource value: 0x7f0b0018
			public const int abc_search_dropdown_item_icons_2line = 2131558424;
			
			// aapt resource value: 0x7f0b0019
			public const int abc_search_view = 2131558425;
			
			// aapt resource value: 0x7f0b001a
			public const int abc_select_dialog_material = 2131558426;
			
			// aapt resource value: 0x7f0b001b
			public const int abc_tooltip = 2131558427;
			
			// aapt resource value: 0x7f0b001c
			public const int activity_main = 2131558428;
			
			// aapt resource value: 0x7f0b001d
			public const int activity_webview = 2131558429;
			
			// aapt resource value: 0x7f0b001e
			public const int browser_actions_context_menu_page = 2131558430;
			
			// aapt resource value: 0x7f0b001f
			public const int browser_actions_context_menu_row = 2131558431;
			
			// aapt resource value: 0x7f0b0020
			public const int custom_dialog = 2131558432;
			
			// aapt resource value: 0x7f0b0021
			public const int custom_toolbar = 2131558433;
			
			// aapt resource value: 0x7f0b0022
			public const int design_bottom_navigation_item = 2131558434;
			
			// aapt resource value: 0x7f0b0023
			public const int design_bottom_sheet_dialog = 2131558435;
			
			// aapt resource value: 0x7f0b0024
			public const int design_layout_snackbar = 2131558436;
			
			// aapt resource value: 0x7f0b0025
			public const int design_layout_snackbar_include = 2131558437;
			
			// aapt resource value: 0x7f0b0026
			public const int design_layout_tab_icon = 2131558438;
			
			// aapt resource value: 0x7f0b0027
			public const int design_layout_tab_text = 2131558439;
			
			// aapt resource value: 0x7f0b0028
			public const int design_menu_item_action_area = 2131558440;
			
			// aapt resource value: 0x7f0b0029
			public const int design_navigation_item = 2131558441;
			
			// aapt resource value: 0x7f0b002a
			public const int design_navigation_item_header = 2131558442;
			
			// aapt resource value: 0x7f0b002b
			public const int design_navigation_item_separator = 2131558443;
			
			// aapt resource value: 0x7f0b002c
			public const int design_navigation_item_subheader = 2131558444;
			
			// aapt resource value: 0x7f0b002d
			public const int design_navigation_menu = 2131558445;
			
			// aapt resource value: 0x7f0b002e
			public const int design_navigation_menu_item = 2131558446;
			
			// aapt resource value: 0x7f0b002f
			public const int design_text_input_password_icon = 2131558447;
			
			// aapt resource value: 0x7f0b0030
			public const int exo_list_divider = 2131558448;
			
			// aapt resource value: 0x7f0b0031
			public const int exo_playback_control_view = 2131558449;
			
			// aapt resource value: 0x7f0b0032
			public const int exo_player_control_view = 2131558450;
			
			// aapt resource value: 0x7f0b0033
			public const int exo_player_view = 2131558451;
			
			// aapt resource value: 0x7f0b0034
			public const int exo_simple_player_view = 2131558452;
			
			// aapt resource value: 0x7f0b0035
			public const int exo_track_selection_dialog = 2131558453;
			
			// aapt resource value: 0x7f0b0036
			public const int fragment_beacon_layout = 2131558454;
			
			// aapt resource value: 0x7f0b0037
			public const int fragment_login = 2131558455;
			
			// aapt resource value: 0x7f0b0038
			public const int fragment_messages = 2131558456;
			
			// aapt resource value: 0x7f0b0039
			public const int fragment_news = 2131558457;
			
			// aapt resource value: 0x7f0b003a
			public const int fragment_news_details = 2131558458;
			
			// aapt resource value: 0x7f0b003b
			public const int fragment_password_reset = 2131558459;
			
			// aapt resource value: 0x7f0b003c
			public const int fragment_profile = 2131558460;
			
			// aapt resource value: 0x7f0b003d
			public const int fragment_radioplayer = 2131558461;
			
			// aapt resource value: 0x7f0b003e
			public const int fragment_register = 2131558462;
			
			// aapt resource value: 0x7f0b003f
			public const int fragment_webview = 2131558463;
			
			// aapt resource value: 0x7f0b0040
			public const int list_row_menu = 2131558464;
			
			// aapt resource value: 0x7f0b0041
			public const int list_row_message = 2131558465;
			
			// aapt resource value: 0x7f0b0042
			public const int list_row_news = 2131558466;
			
			// aapt resource value: 0x7f0b0043
			public const int list_row_playlist = 2131558467;
			
			// aapt resource value: 0x7f0b0044
			public const int list_row_playlist_header = 2131558468;
			
			// aapt resource value: 0x7f0b0045
			public const int MenuLayout = 2131558469;
			
			// aapt resource value: 0x7f0b0046
			public const int mtrl_layout_snackbar = 2131558470;
			
			// aapt resource value: 0x7f0b0047
			public const int mtrl_layout_snackbar_include = 2131558471;
			
			// aapt resource value: 0x7f0b0048
			public const int notification_action = 2131558472;
			
			// aapt resource value: 0x7f0b0049
			public const int notification_action_tombstone = 2131558473;
			
			// aapt resource value: 0x7f0b004a
			public const int notification_media_action = 2131558474;
			
			// aapt resource value: 0x7f0b004b
			public const int notification_media_cancel_action = 2131558475;
			
			// aapt resource value: 0x7f0b004c
			public const int notification_template_big_media = 2131558476;
			
			// aapt resource value: 0x7f0b004d
			public const int notification_template_big_media_custom = 2131558477;
			
			// aapt resource value: 0x7f0b004e
			public const int notification_template_big_media_narrow = 2131558478;
			
			// aapt resource value: 0x7f0b004f
			public const int notification_template_big_media_narrow_custom = 2131558479;
			
			// aapt resource value: 0x7f0b0050
			public const int notification_template_custom_big = 2131558480;
			
			// aapt resource value: 0x7f0b0051
			public const int notification_template_icon_group = 2131558481;
			
			// aapt resource value: 0x7f0b0052
			public const int notification_template_lines_media = 2131558482;
			
			// aapt resource value: 0x7f0b0053
			public const int notification_template_media = 2131558483;
			
			// aapt resource value: 0x7f0b0054
			public const int notification_template_media_custom = 2131558484;
			
			// aapt resource value: 0x7f0b0055
			public const int notification_template_part_chronometer = 2131558485;
			
			// aapt resource value: 0x7f0b0056
			public const int notification_template_part_time = 2131558486;
			
			// aapt resource value: 0x7f0b0057
			public const int select_dialog_item_material = 2131558487;
			
			// aapt resource value: 0x7f0b0058
			public const int select_dialog_multichoice_material = 2131558488;
			
			// aapt resource value: 0x7f0b0059
			public const int select_dialog_singlechoice_material = 2131558489;
			
			// aapt resource value: 0x7f0b005a
			public const int support_simple_spinner_dropdown_item = 2131558490;
			
			// aapt resource value: 0x7f0b005b
			public const int drawer_layout = 2131558491;
			
			// aapt resource value: 0x7f0b005c
			public const int fragment_beacon = 2131558492;
			
			// aapt resource value: 0x7f0b005d
			public const int fragment_nieuws_details = 2131558493;
			
			// aapt resource value: 0x7f0b005e
			public const int fragment_radio = 2131558494;
			
			// aapt resource value: 0x7f0b005f
			public const int messages_list_item = 2131558495;
			
			// aapt resource value: 0x7f0b0060
			public const int news_list_item = 2131558496;
			
			// aapt resource value: 0x7f0b0061
			public const int playlist_header_item = 2131558497;
			
			// aapt resource value: 0x7f0b0062
			public const int playlist_row_item = 2131558498;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}
		
		public class Mipmap
		{
			
			// aapt resource value: 0x7f0c0000
			public const int ic_launcher = 2131623936;
			
			// aapt resource value: 0x7f0c0001
			public const int ic_launcher_background = 2131623937;
			
			// aapt resource value: 0x7f0c0002
			public const int ic_launcher_foreground = 2131623938;
			
			// aapt resource value: 0x7f0c0003
			public const int ic_launcher_round = 2131623939;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Mipmap()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f0f0001
			public const int abc_action_bar_home_description = 2131689473;
			
			// aapt resource value: 0x7f0f0002
			public const int abc_action_bar_up_description = 2131689474;
			
			// aapt resource value: 0x7f0f0003
			public const int abc_action_menu_overflow_description = 2131689475;
			
			// aapt resource value: 0x7f0f0004
			public const int abc_action_mode_done = 2131689476;
			
			// aapt resource value: 0x7f0f0005
			public const int abc_activity_chooser_view_see_all = 2131689477;
			
			// aapt resource value: 0x7f0f0006
			public const int abc_activitychooserview_choose_application = 2131689478;
			
			// aapt resource value: 0x7f0f0007
			public const int abc_capital_off = 2131689479;
			
			// aapt resource value: 0x7f0f0008
			public const int abc_capital_on = 2131689480;
			
			// aapt resource value: 0x7f0f0009
			public const int abc_menu_alt_shortcut_label = 2131689481;
			
			// aapt resource value: 0x7f0f000a
			public const int abc_menu_ctrl_shortcut_label = 2131689482;
			
			// aapt resource value: 0x7f0f000b
			public const int abc_menu_delete_shortcut_label = 2131689483;
			
			// aapt resource value: 0x7f0f000c
			public const int abc_menu_enter_shortcut_label = 2131689484;
			
			// aapt resource value: 0x7f0f000d
			public const int abc_menu_function_shortcut_label = 2131689485;
			
			// aapt resource value: 0x7f0f000e
			public const int abc_menu_meta_shortcut_label = 2131689486;
			
			// aapt resource value: 0x7f0f000f
			public const int abc_menu_shift_shortcut_label = 2131689487;
			
			// aapt resource value: 0x7f0f0010
			public const int abc_menu_space_shortcut_label = 2131689488;
			
			// aapt resource value: 0x7f0f0011
			public const int abc_menu_sym_shortcut_label = 2131689489;
			
			// aapt resource value: 0x7f0f0012
			public const int abc_prepend_shortcut_label = 2131689490;
			
			// aapt resource value: 0x7f0f0013
			public const int abc_search_hint = 2131689491;
			
			// aapt resource value: 0x7f0f0014
			public const int abc_searchview_description_clear = 2131689492;
			
			// aapt resource value: 0x7f0f0015
			public const int abc_searchview_description_query = 2131689493;
			
			// aapt resource value: 0x7f0f0016
			public const int abc_searchview_description_search = 2131689494;
			
			// aapt resource value: 0x7f0f0017
			public const int abc_searchview_description_submit = 2131689495;
			
			// aapt resource value: 0x7f0f0018
			public const int abc_searchview_description_voice = 2131689496;
			
			// aapt resource value: 0x7f0f0019
			public const int abc_shareactionprovider_share_with = 2131689497;
			
			// aapt resource value: 0x7f0f001a
			public const int abc_shareactionprovider_share_with_application = 2131689498;
			
			// aapt resource value: 0x7f0f001b
			public const int abc_toolbar_collapse_description = 2131689499;
			
			// aapt resource value: 0x7f0f001c
			public const int addForum = 2131689500;
			
			// aapt resource value: 0x7f0f001d
			public const int addImage = 2131689501;
			
			// aapt resource value: 0x7f0f001e
			public const int addMessage = 2131689502;
			
			// aapt resource value: 0x7f0f001f
			public const int addNewsTitle = 2131689503;
			
			// aapt resource value: 0x7f0f0020
			public const int addReaction = 2131689504;
			
			// aapt resource value: 0x7f0f0021
			public const int addReactionText = 2131689505;
			
			// aapt resource value: 0x7f0f0022
			public const int agendaTitle = 2131689506;
			
			// aapt resource value: 0x7f0f0023
			public const int allDay = 2131689507;
			
			// aapt resource value: 0x7f0f0024
			public const int amilSaved = 2131689508;
			
			// aapt resource value: 0x7f0f0025
			public const int appbar_scrolling_view_behavior = 2131689509;
			
			// aapt resource value: 0x7f0f0026
			public const int apr = 2131689510;
			
			// aapt resource value: 0x7f0f0027
			public const int attendingEvent = 2131689511;
			
			// aapt resource value: 0x7f0f0028
			public const int aug = 2131689512;
			
			// aapt resource value: 0x7f0f0029
			public const int badLinkedin = 2131689513;
			
			// aapt resource value: 0x7f0f0000
			public const int BHV = 2131689472;
			
			// aapt resource value: 0x7f0f002a
			public const int bottom_sheet_behavior = 2131689514;
			
			// aapt resource value: 0x7f0f002b
			public const int callButton = 2131689515;
			
			// aapt resource value: 0x7f0f002c
			public const int callError = 2131689516;
			
			// aapt resource value: 0x7f0f002d
			public const int cancel = 2131689517;
			
			// aapt resource value: 0x7f0f002e
			public const int cantSendEmail = 2131689518;
			
			// aapt resource value: 0x7f0f002f
			public const int cantSendMsg = 2131689519;
			
			// aapt resource value: 0x7f0f0030
			public const int changePassword = 2131689520;
			
			// aapt resource value: 0x7f0f0031
			public const int character_counter_content_description = 2131689521;
			
			// aapt resource value: 0x7f0f0032
			public const int character_counter_pattern = 2131689522;
			
			// aapt resource value: 0x7f0f0033
			public const int companys = 2131689523;
			
			// aapt resource value: 0x7f0f0034
			public const int contactInfo = 2131689524;
			
			// aapt resource value: 0x7f0f0035
			public const int contentText = 2131689525;
			
			// aapt resource value: 0x7f0f0036
			public const int copy_toast_msg = 2131689526;
			
			// aapt resource value: 0x7f0f0037
			public const int dec = 2131689527;
			
			// aapt resource value: 0x7f0f0038
			public const int delImage = 2131689528;
			
			// aapt resource value: 0x7f0f0039
			public const int delImageError = 2131689529;
			
			// aapt resource value: 0x7f0f003a
			public const int delImageMessage = 2131689530;
			
			// aapt resource value: 0x7f0f003b
			public const int desc = 2131689531;
			
			// aapt resource value: 0x7f0f003c
			public const int diamant = 2131689532;
			
			// aapt resource value: 0x7f0f003d
			public const int editProfile = 2131689533;
			
			// aapt resource value: 0x7f0f003e
			public const int emailSentMsg = 2131689534;
			
			// aapt resource value: 0x7f0f003f
			public const int emailShown = 2131689535;
			
			// aapt resource value: 0x7f0f0040
			public const int email_exists = 2131689536;
			
			// aapt resource value: 0x7f0f0041
			public const int email_not_found = 2131689537;
			
			// aapt resource value: 0x7f0f0042
			public const int email_placeholder = 2131689538;
			
			// aapt resource value: 0x7f0f0043
			public const int email_sent = 2131689539;
			
			// aapt resource value: 0x7f0f0044
			public const int error = 2131689540;
			
			// aapt resource value: 0x7f0f0045
			public const int errorHappened = 2131689541;
			
			// aapt resource value: 0x7f0f0046
			public const int exo_controls_fastforward_description = 2131689542;
			
			// aapt resource value: 0x7f0f0047
			public const int exo_controls_fullscreen_description = 2131689543;
			
			// aapt resource value: 0x7f0f0048
			public const int exo_controls_hide = 2131689544;
			
			// aapt resource value: 0x7f0f0049
			public const int exo_controls_next_description = 2131689545;
			
			// aapt resource value: 0x7f0f004a
			public const int exo_controls_pause_description = 2131689546;
			
			// aapt resource value: 0x7f0f004b
			public const int exo_controls_play_description = 2131689547;
			
			// aapt resource value: 0x7f0f004c
			public const int exo_controls_previous_description = 2131689548;
			
			// aapt resource value: 0x7f0f004d
			public const int exo_controls_repeat_all_description = 2131689549;
			
			// aapt resource value: 0x7f0f004e
			public const int exo_controls_repeat_off_description = 2131689550;
			
			// aapt resource value: 0x7f0f004f
			public const int exo_controls_repeat_one_description = 2131689551;
			
			// aapt resource value: 0x7f0f0050
			public const int exo_controls_rewind_description = 2131689552;
			
			// aapt resource value: 0x7f0f0051
			public const int exo_controls_show = 2131689553;
			
			// aapt resource value: 0x7f0f0052
			public const int exo_controls_shuffle_off_description = 2131689554;
			
			// aapt resource value: 0x7f0f0053
			public const int exo_controls_shuffle_on_description = 2131689555;
			
			// aapt resource value: 0x7f0f0054
			public const int exo_controls_stop_description = 2131689556;
			
			// aapt resource value: 0x7f0f0055
			public const int exo_controls_vr_description = 2131689557;
			
			// aapt resource value: 0x7f0f0056
			public const int exo_download_completed = 2131689558;
			
			// aapt resource value: 0x7f0f0057
			public const int exo_download_description = 2131689559;
			
			// aapt resource value: 0x7f0f0058
			public const int exo_download_downloading = 2131689560;
			
			// aapt resource value: 0x7f0f0059
			public const int exo_download_failed = 2131689561;
			
			// aapt resource value: 0x7f0f005a
			public const int exo_download_notification_channel_name = 2131689562;
			
			// aapt resource value: 0x7f0f005b
			public const int exo_download_removing = 2131689563;
			
			// aapt resource value: 0x7f0f005c
			public const int exo_item_list = 2131689564;
			
			// aapt resource value: 0x7f0f005d
			public const int exo_track_bitrate = 2131689565;
			
			// aapt resource value: 0x7f0f005e
			public const int exo_track_mono = 2131689566;
			
			// aapt resource value: 0x7f0f005f
			public const int exo_track_resolution = 2131689567;
			
			// aapt resource value: 0x7f0f0060
			public const int exo_track_role_alternate = 2131689568;
			
			// aapt resource value: 0x7f0f0061
			public const int exo_track_role_closed_captions = 2131689569;
			
			// aapt resource value: 0x7f0f0062
			public const int exo_track_role_commentary = 2131689570;
			
			// aapt resource value: 0x7f0f0063
			public const int exo_track_role_supplementary = 2131689571;
			
			// aapt resource value: 0x7f0f0064
			public const int exo_track_selection_auto = 2131689572;
			
			// aapt resource value: 0x7f0f0065
			public const int exo_track_selection_none = 2131689573;
			
			// aapt resource value: 0x7f0f0066
			public const int exo_track_selection_title_audio = 2131689574;
			
			// aapt resource value: 0x7f0f0067
			public const int exo_track_selection_title_text = 2131689575;
			
			// aapt resource value: 0x7f0f0068
			public const int exo_track_selection_title_video = 2131689576;
			
			// aapt resource value: 0x7f0f0069
			public const int exo_track_stereo = 2131689577;
			
			// aapt resource value: 0x7f0f006a
			public const int exo_track_surround = 2131689578;
			
			// aapt resource value: 0x7f0f006b
			public const int exo_track_surround_5_point_1 = 2131689579;
			
			// aapt resource value: 0x7f0f006c
			public const int exo_track_surround_7_point_1 = 2131689580;
			
			// aapt resource value: 0x7f0f006d
			public const int exo_track_unknown = 2131689581;
			
			// aapt resource value: 0x7f0f006e
			public const int expertise = 2131689582;
			
			// aapt resource value: 0x7f0f006f
			public const int fab_transformation_scrim_behavior = 2131689583;
			
			// aapt resource value: 0x7f0f0070
			public const int fab_transformation_sheet_behavior = 2131689584;
			
			// aapt resource value: 0x7f0f0071
			public const int fallback_menu_item_copy_link = 2131689585;
			
			// aapt resource value: 0x7f0f0072
			public const int fallback_menu_item_open_in_browser = 2131689586;
			
			// aapt resource value: 0x7f0f0073
			public const int fallback_menu_item_share_link = 2131689587;
			
			// aapt resource value: 0x7f0f0074
			public const int feb = 2131689588;
			
			// aapt resource value: 0x7f0f0075
			public const int fillEmail = 2131689589;
			
			// aapt resource value: 0x7f0f0076
			public const int fillExpertise = 2131689590;
			
			// aapt resource value: 0x7f0f0077
			public const int fillFunction = 2131689591;
			
			// aapt resource value: 0x7f0f0078
			public const int fillGroups = 2131689592;
			
			// aapt resource value: 0x7f0f0079
			public const int fillLinkedin = 2131689593;
			
			// aapt resource value: 0x7f0f007a
			public const int fillName = 2131689594;
			
			// aapt resource value: 0x7f0f007b
			public const int fillOrga = 2131689595;
			
			// aapt resource value: 0x7f0f007c
			public const int fillTelNr = 2131689596;
			
			// aapt resource value: 0x7f0f007d
			public const int forgot_password = 2131689597;
			
			// aapt resource value: 0x7f0f007e
			public const int function = 2131689598;
			
			// aapt resource value: 0x7f0f007f
			public const int groups = 2131689599;
			
			// aapt resource value: 0x7f0f0080
			public const int hide_bottom_view_on_scroll_behavior = 2131689600;
			
			// aapt resource value: 0x7f0f0081
			public const int home_title = 2131689601;
			
			// aapt resource value: 0x7f0f0082
			public const int iamThere = 2131689602;
			
			// aapt resource value: 0x7f0f0083
			public const int jan = 2131689603;
			
			// aapt resource value: 0x7f0f0084
			public const int jul = 2131689604;
			
			// aapt resource value: 0x7f0f0085
			public const int jun = 2131689605;
			
			// aapt resource value: 0x7f0f0086
			public const int loadWebError = 2131689606;
			
			// aapt resource value: 0x7f0f0087
			public const int login_title = 2131689607;
			
			// aapt resource value: 0x7f0f0088
			public const int logout = 2131689608;
			
			// aapt resource value: 0x7f0f008a
			public const int logout_message = 2131689610;
			
			// aapt resource value: 0x7f0f008b
			public const int mar = 2131689611;
			
			// aapt resource value: 0x7f0f008c
			public const int may = 2131689612;
			
			// aapt resource value: 0x7f0f008d
			public const int message = 2131689613;
			
			// aapt resource value: 0x7f0f008e
			public const int moreAttending = 2131689614;
			
			// aapt resource value: 0x7f0f008f
			public const int mtrl_chip_close_icon_content_description = 2131689615;
			
			// aapt resource value: 0x7f0f0090
			public const int myProfile = 2131689616;
			
			// aapt resource value: 0x7f0f0091
			public const int newPass = 2131689617;
			
			// aapt resource value: 0x7f0f0092
			public const int newPassRep = 2131689618;
			
			// aapt resource value: 0x7f0f0093
			public const int newsTitle = 2131689619;
			
			// aapt resource value: 0x7f0f0094
			public const int no = 2131689620;
			
			// aapt resource value: 0x7f0f0095
			public const int noContent = 2131689621;
			
			// aapt resource value: 0x7f0f0096
			public const int noEvents = 2131689622;
			
			// aapt resource value: 0x7f0f0097
			public const int noInternet = 2131689623;
			
			// aapt resource value: 0x7f0f0098
			public const int noMembers = 2131689624;
			
			// aapt resource value: 0x7f0f0099
			public const int noPermissionCam = 2131689625;
			
			// aapt resource value: 0x7f0f009a
			public const int noPermissionPhoto = 2131689626;
			
			// aapt resource value: 0x7f0f009b
			public const int noTitle = 2131689627;
			
			// aapt resource value: 0x7f0f009c
			public const int notAttendingEvent = 2131689628;
			
			// aapt resource value: 0x7f0f009d
			public const int nov = 2131689629;
			
			// aapt resource value: 0x7f0f009e
			public const int numberOfReactions = 2131689630;
			
			// aapt resource value: 0x7f0f009f
			public const int numberOfReactionsSingle = 2131689631;
			
			// aapt resource value: 0x7f0f00a0
			public const int okt = 2131689632;
			
			// aapt resource value: 0x7f0f00a1
			public const int oldPassword = 2131689633;
			
			// aapt resource value: 0x7f0f00a2
			public const int organisation = 2131689634;
			
			// aapt resource value: 0x7f0f00a3
			public const int organiser = 2131689635;
			
			// aapt resource value: 0x7f0f00a4
			public const int passwordChangeFailed = 2131689636;
			
			// aapt resource value: 0x7f0f00a5
			public const int passwordChanged = 2131689637;
			
			// aapt resource value: 0x7f0f00a6
			public const int password_placeholder = 2131689638;
			
			// aapt resource value: 0x7f0f00a7
			public const int password_reset_title = 2131689639;
			
			// aapt resource value: 0x7f0f00a8
			public const int password_toggle_content_description = 2131689640;
			
			// aapt resource value: 0x7f0f00a9
			public const int path_password_eye = 2131689641;
			
			// aapt resource value: 0x7f0f00aa
			public const int path_password_eye_mask_strike_through = 2131689642;
			
			// aapt resource value: 0x7f0f00ab
			public const int path_password_eye_mask_visible = 2131689643;
			
			// aapt resource value: 0x7f0f00ac
			public const int path_password_strike_through = 2131689644;
			
			// aapt resource value: 0x7f0f00ad
			public const int profileUpdateFailed = 2131689645;
			
			// aapt resource value: 0x7f0f00ae
			public const int profileUpdated = 2131689646;
			
			// aapt resource value: 0x7f0f00af
			public const int register_failed = 2131689647;
			
			// aapt resource value: 0x7f0f00b0
			public const int saveButton = 2131689648;
			
			// aapt resource value: 0x7f0f00b1
			public const int searchPlaceHolderNews = 2131689649;
			
			// aapt resource value: 0x7f0f00b2
			public const int searchPlaceHolderUsers = 2131689650;
			
			// aapt resource value: 0x7f0f00b3
			public const int search_menu_title = 2131689651;
			
			// aapt resource value: 0x7f0f00b4
			public const int selectGroups = 2131689652;
			
			// aapt resource value: 0x7f0f00b5
			public const int selectedGroups = 2131689653;
			
			// aapt resource value: 0x7f0f00b6
			public const int sendEmail = 2131689654;
			
			// aapt resource value: 0x7f0f00b7
			public const int send_button = 2131689655;
			
			// aapt resource value: 0x7f0f00b8
			public const int sep = 2131689656;
			
			// aapt resource value: 0x7f0f00b9
			public const int server_error = 2131689657;
			
			// aapt resource value: 0x7f0f00ba
			public const int showEmail = 2131689658;
			
			// aapt resource value: 0x7f0f00bb
			public const int status_bar_notification_info_overflow = 2131689659;
			
			// aapt resource value: 0x7f0f00bc
			public const int submitReaction = 2131689660;
			
			// aapt resource value: 0x7f0f00bd
			public const int titleText = 2131689661;
			
			// aapt resource value: 0x7f0f00be
			public const int title_activity_webview = 2131689662;
			
			// aapt resource value: 0x7f0f00bf
			public const int validatePass = 2131689663;
			
			// aapt resource value: 0x7f0f00c0
			public const int wrong_email = 2131689664;
			
			// aapt resource value: 0x7f0f00c1
			public const int wrong_login = 2131689665;
			
			// aapt resource value: 0x7f0f00c2
			public const int wrong_password = 2131689666;
			
			// aapt resource value: 0x7f0f00c3
			public const int wrong_password_repeat = 2131689667;
			
			// aapt resource value: 0x7f0f00c4
			public const int yes = 2131689668;
			
			// aapt resource value: 0x7f0f00c5
			public const int alert_error_email_already_used = 2131689669;
			
			// aapt resource value: 0x7f0f00c6
			public const int alert_error_email_not_set_message = 2131689670;
			
			// aapt resource value: 0x7f0f00c7
			public const int alert_error_generic_message = 2131689671;
			
			// aapt resource value: 0x7f0f00c8
			public const int alert_error_password_not_same_message = 2131689672;
			
			// aapt resource value: 0x7f0f00c9
			public const int alert_error_password_not_set_message = 2131689673;
			
			// aapt resource value: 0x7f0f00ca
			public const int alert_error_title = 2131689674;
			
			// aapt resource value: 0x7f0f00cb
			public const int msg_alert_error_default = 2131689675;
			
			// aapt resource value: 0x7f0f00cc
			public const int msg_alert_wrong_email = 2131689676;
			
			// aapt resource value: 0x7f0f00cd
			public const int str_alert_title_general = 2131689677;
			
			// aapt resource value: 0x7f0f00ce
			public const int str_alert_unknown = 2131689678;
			
			// aapt resource value: 0x7f0f00cf
			public const int str_passwordreset_sent = 2131689679;
			
			// aapt resource value: 0x7f0f00d0
			public const int str_register_empty_email = 2131689680;
			
			// aapt resource value: 0x7f0f00d1
			public const int str_register_empty_password = 2131689681;
			
			// aapt resource value: 0x7f0f00d2
			public const int str_register_error = 2131689682;
			
			// aapt resource value: 0x7f0f00d3
			public const int str_register_no_user = 2131689683;
			
			// aapt resource value: 0x7f0f00d4
			public const int title_alert_error = 2131689684;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
