# Checks the running progress page over HTTP, one case a job; run by `make test`, which starts the
# page and sets TMPDIR, where the stand-in keeps each upload's state.
U=http://127.0.0.1:8080/NeatUpload_Progressone.aspx
pass=0 failed=0
state() { printf '%s\n' "${@:2}" > "$TMPDIR/$1.upload"; }
get() { curl -s -D "$TMPDIR/h" -o "$TMPDIR/b" "$U?UploadID=$1" "${@:2}"; }
has() { for s; do tr -d '\r\n\t' < "$TMPDIR/b" | grep -qF -- "$s" || return 1; done; }
refresh() { grep -qi '^Refresh: 3' "$TMPDIR/h"; }
field() { sed -n "s/.*id=\"$1\" value=\"\([^\"]*\)\".*/\1/p" "$TMPDIR/b"; }
closes='onclick="javascript:window.opener=self;window.close();return false;"'

uploading() {
    state up Uploading 'a<b&c.txt' 1 1310720 655360 1; get up && refresh &&
    has 正在上传... 'a&lt;b&amp;c.txt' '<title>50%' 'width:50%' '640 KB / 秒' 00:00:01 'disabled="disabled" id="btn_ok"'
}
completed() {
    state done CompletedSuccessfully b.txt 3 3145728 3145728 2; get done && ! refresh &&
    has 3个文件已成功上传！ 上传已完成 '1.5 MB / 秒' "value=\"OK\" $closes id=\"btn_ok\"" && [ ! -e "$TMPDIR/done.upload" ]
}
error() {
    state err Error b.txt 1 100 10 1; get err && ! refresh && ! has b.txt &&
    has '<script>window.opener=self;window.close();</script>' && [ ! -e "$TMPDIR/err.upload" ]
}
cancel() {
    state c Uploading c.txt 1 100 10 1; get c &&
    get c --data-urlencode "__VIEWSTATE=$(field __VIEWSTATE)" \
        --data-urlencode "__EVENTVALIDATION=$(field __EVENTVALIDATION)" -d btn_cancle=Cancel &&
    has 'disabled="disabled" id="btn_cancle"' && [ "$(head -1 "$TMPDIR/c.upload")" = Error ]
}
no_upload_id() { get && refresh && has 正在初始化上传任务...; }

for i in $(seq 60); do curl -sf -o /dev/null "$U" && break; sleep 1; done
for t in uploading completed error cancel no_upload_id; do
    if $t; then pass=$((pass + 1)); else failed=$((failed + 1)); echo "FAIL: $t"; fi
done
echo "$pass passed, $failed failed"
[ $failed = 0 ]
